// Stand-in of the Unity engine: MonoBehaviour with messages, coroutines and Invoke (plain stand-in, not Unity's code).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, running;
        internal readonly List<Coroutine> routines = new List<Coroutine>();
        internal Action[] frameCalls; // Update, LateUpdate, FixedUpdate (made on first use)

        public Coroutine StartCoroutine(IEnumerator routine) => Start(routine, null);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Messages.Find(GetType(), methodName, value);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            if (value != null && m.GetParameters().Length == 0) // Unity refuses a value for a method that takes none
            {
                Debug.LogError("Failed to call function " + methodName + " of class " + GetType().Name + "\nCalling function " + methodName + " with 1 parameter but the function requires 0.");
                return null;
            }
            if (!CanStart()) return null;
            IEnumerator e;
            try { e = (IEnumerator)m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 1 ? new[] { value } : null, null); }
            catch (Exception ex) { Engine.LogException(ex); return null; }
            return Start(e, methodName);
        }
        bool CanStart()
        {
            if (go.activeInHierarchy && !go.isAsset && !destroyed) return true;
            Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
            return false;
        }
        internal Coroutine Start(IEnumerator routine, string methodName)
        {
            if (routine == null || !CanStart()) return null;
            var c = new Coroutine(this, routine, methodName);
            routines.Add(c);
            Engine.Routines.Add(c);
            c.Step();
            return c;
        }

        public void StopCoroutine(string methodName) { foreach (var c in routines.ToArray()) if (c.methodName == methodName) c.Stop(); }
        public void StopAllCoroutines() { foreach (var c in routines.ToArray()) c.Stop(); }

        public void Invoke(string methodName, float time) => Engine.Invokes.Add(new Engine.Invocation(this, methodName, Time.timeD + time));
        public void CancelInvoke(string methodName) => Engine.Invokes.RemoveAll(i => i.target == this && i.method == methodName);
    }

    /// Finds and calls messages by reflection (private ones included), cached per type.
    internal static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();
        static readonly string[] frameNames = { "Update", "LateUpdate", "FixedUpdate" };
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        // methods of that name with 0 or 1 parameter, most derived first
        static MethodInfo[] Candidates(Type type, string name)
        {
            if (cache.TryGetValue((type, name), out var found)) return found;
            var list = new List<MethodInfo>();
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var m in t.GetMethods(Flags))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) list.Add(m);
            return cache[(type, name)] = list.ToArray();
        }

        internal static MethodInfo Find(Type type, string name, object value)
        {
            MethodInfo none = null;
            foreach (var m in Candidates(type, name))
            {
                var ps = m.GetParameters();
                if (ps.Length == 0) { none ??= m; continue; }
                var pt = ps[0].ParameterType;
                if (value == null ? !pt.IsValueType : pt.IsInstanceOfType(value)) return m;
            }
            return none;
        }

        static MethodInfo FindNoArgs(Type type, string name)
        {
            foreach (var m in Candidates(type, name)) if (m.GetParameters().Length == 0) return m;
            return null;
        }

        /// Calls a lifecycle message (no arguments); false when the behaviour has none.
        internal static bool Call(MonoBehaviour mb, string name)
        {
            var m = FindNoArgs(mb.GetType(), name);
            if (m == null) return false;
            Run(mb, m, null);
            return true;
        }

        internal static bool Send(MonoBehaviour mb, string name, object value)
        {
            var m = Find(mb.GetType(), name, value);
            if (m == null) return false;
            Run(mb, m, m.GetParameters().Length == 1 ? new[] { value } : null);
            return true;
        }

        static void Run(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try
            {
                var r = m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null);
                if (r is IEnumerator e) mb.Start(e, null);
            }
            catch (Exception ex) { Engine.LogException(ex); }
        }

        /// Update (0), LateUpdate (1) or FixedUpdate (2) of a behaviour as a delegate, or null.
        internal static Action Frame(MonoBehaviour mb, int which)
        {
            if (mb.frameCalls == null)
            {
                mb.frameCalls = new Action[3];
                for (int i = 0; i < 3; i++)
                {
                    var m = FindNoArgs(mb.GetType(), frameNames[i]);
                    if (m != null && m.ReturnType == typeof(void)) mb.frameCalls[i] = (Action)m.CreateDelegate(typeof(Action), mb);
                }
            }
            return mb.frameCalls[which];
        }
    }
}
