// Stand-in of the Unity engine: GameObject (plain stand-in, not Unity's code).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset, keepOnLoad;
        internal bool active = true;
        Transform tr;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            isAsset = Engine.AssetMode > 0;
            Engine.Register(this);
            tr = (Transform)AddComponent(typeof(Transform));
            foreach (var t in components) AddComponent(t);
        }

        public Transform transform => tr;
        public GameObject gameObject => this;
        /// <summary>
        /// Any string is stored here, whereas Unity throws when the tag is not defined in the tag
        /// manager.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// There is no range check here; Unity logs an error for a layer outside 0 to 31.
        /// </summary>
        public int layer { get; set; }

        public bool activeSelf => active;
        public bool activeInHierarchy
        {
            get
            {
                for (var t = tr; t != null; t = t.parent) if (!t.gameObject.active) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy) Engine.ActiveChanged(this, !was);
        }

        // ---- components
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            if (c is Transform t) tr = t;
            components.Add(c);
            Serializer.Fill(c);
            Engine.Added(c);
            return c;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component GetComponent(Type type)
        {
            foreach (var c in components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T GetComponent<T>() { foreach (var c in components) if (c is T t) return t; return default; }
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>(false).FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            Collect(this, includeInactive, c => { if (c is T t) list.Add(t); });
            return list.ToArray();
        }
        static void Collect(GameObject go, bool includeInactive, Action<Component> add)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (var c in go.components) add(c);
            foreach (var child in go.transform.children) Collect(child.gameObject, includeInactive, add);
        }

        // ---- messages
        public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!Send(methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        bool Send(string methodName, object value)
        {
            if (!activeInHierarchy || isAsset || destroyed) return false;
            bool any = false;
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) any |= Messages.Send(mb, methodName, value);
            return any;
        }

        // ---- finding
        public static GameObject Find(string name)
        {
            bool rooted = name.StartsWith("/");
            var parts = name.TrimStart('/').Split(new[] { '/' }, 2);
            foreach (var go in Engine.Objects)
            {
                if (go.destroyed || go.name != parts[0] || (rooted && go.transform.parent != null)) continue;
                var t = parts.Length > 1 ? go.transform.Find(parts[1]) : go.transform;
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }
        /// <summary>
        /// Any tag is accepted here: an undefined one gives null from this method and an empty
        /// array from the next. Unity throws for a tag that is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.Objects.Where(g => !g.destroyed && g.tag == tag && g.activeInHierarchy).ToArray();
    }
}
