// Stand-in of the Unity engine: the object registry, activation, destruction, scenes and the frame loop (plain stand-in, not Unity's code).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    internal static class Engine
    {
        internal sealed class Invocation
        {
            internal readonly MonoBehaviour target; internal readonly string method; internal readonly double time;
            internal Invocation(MonoBehaviour target, string method, double time) { this.target = target; this.method = method; this.time = time; }
        }

        internal static readonly List<GameObject> Objects = new List<GameObject>();      // live scene objects, creation order
        internal static readonly List<Coroutine> Routines = new List<Coroutine>();
        internal static readonly List<Invocation> Invokes = new List<Invocation>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<(Object obj, double time)> destroyQueue = new List<(Object, double)>();
        static readonly List<MonoBehaviour> pending = new List<MonoBehaviour>();
        internal static int DeferDepth, AssetMode;

        internal static readonly List<(string name, Action build)> Scenes = new List<(string, Action)>();
        static readonly List<(string name, bool additive)> loadRequests = new List<(string, bool)>();
        static readonly List<AsyncOperation> asyncLoads = new List<AsyncOperation>();
        internal static string LoadedLevelName = "";
        internal static int LoadedLevel = -1;

        internal static void LogException(Exception ex)
        {
            EngineHost.Exceptions.Add(ex);
            Debug.LogException(ex);
        }

        // ---- registration and activation
        internal static void Register(GameObject go) { if (!go.isAsset) Objects.Add(go); }

        internal static void Added(Component c)
        {
            if (c is MonoBehaviour mb && !c.go.isAsset)
            {
                behaviours.Add(mb);
                if (c.go.activeInHierarchy) Activate(mb);
            }
            else if (c is ParticleSystem ps && !c.go.isAsset && c.go.activeInHierarchy) ps.OnEnable();
        }

        static void Activate(MonoBehaviour mb)
        {
            if (DeferDepth > 0) { pending.Add(mb); return; }
            if (!mb.awoken)
            {
                mb.awoken = true;
                Messages.Call(mb, "Awake");
                if (mb.destroyed || !mb.go.activeInHierarchy) return;
            }
            if (mb.m_Enabled && !mb.running)
            {
                mb.running = true;
                Messages.Call(mb, "OnEnable");
            }
        }

        static void Deactivate(MonoBehaviour mb, bool stopRoutines)
        {
            if (stopRoutines) mb.StopAllCoroutines();
            if (!mb.running) return;
            mb.running = false;
            Messages.Call(mb, "OnDisable");
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (go.isAsset) return;
            if (nowActive) ActivateTree(go); else DeactivateTree(go);
        }

        static void ActivateTree(GameObject go)
        {
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed && go.activeInHierarchy) Activate(mb);
                else if (c is ParticleSystem ps) ps.OnEnable();
            foreach (var child in go.transform.children.ToArray())
                if (child.go.activeInHierarchy) ActivateTree(child.go);
        }

        static void DeactivateTree(GameObject go)
        {
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) Deactivate(mb, true);
            foreach (var child in go.transform.children.ToArray())
                if (child.go.activeSelf) DeactivateTree(child.go);
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (mb.go == null || mb.go.isAsset || mb.destroyed || !mb.go.activeInHierarchy) return;
            if (mb.m_Enabled) Activate(mb); else Deactivate(mb, false);
        }

        /// Awake/OnEnable wait until the outermost EndDefer (scene builders, Instantiate).
        internal static void BeginDefer() => DeferDepth++;
        internal static void EndDefer()
        {
            if (--DeferDepth > 0) return;
            var list = pending.ToArray();
            pending.Clear();
            foreach (var mb in list)
                if (!mb.destroyed && mb.go.activeInHierarchy) Activate(mb);
        }

        // ---- destruction
        internal static void ScheduleDestroy(Object obj, float t) => destroyQueue.Add((obj, Time.timeD + t));

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            switch (obj)
            {
                case GameObject go:
                    if (go.activeInHierarchy && !go.isAsset) DeactivateTree(go);
                    if (go.destroyed) return;
                    go.transform.parent?.children.Remove(go.transform);
                    Kill(go);
                    break;
                case Transform t:
                    Debug.LogError("Can't destroy Transform component of '" + t.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
                    break;
                case Component c:
                    if (c is MonoBehaviour mb)
                    {
                        Deactivate(mb, true);
                        if (mb.awoken && !mb.go.isAsset) Messages.Call(mb, "OnDestroy");
                    }
                    c.destroyed = true;
                    c.go.components.Remove(c);
                    break;
                default:
                    obj.destroyed = true;
                    break;
            }
        }

        static void Kill(GameObject go)
        {
            go.destroyed = true;
            foreach (var c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    mb.StopAllCoroutines();
                    if (mb.awoken && !go.isAsset && !mb.destroyed) Messages.Call(mb, "OnDestroy");
                }
                c.destroyed = true;
            }
            foreach (var child in go.transform.children.ToArray()) Kill(child.go);
        }

        /// Marks everything destroyed without messages (EngineHost.Reset).
        internal static void Clear()
        {
            foreach (var go in Objects) MarkDestroyed(go);
            Objects.Clear(); behaviours.Clear(); Routines.Clear(); Invokes.Clear();
            destroyQueue.Clear(); pending.Clear(); DeferDepth = 0; AssetMode = 0;
            Scenes.Clear(); loadRequests.Clear(); asyncLoads.Clear();
            LoadedLevelName = ""; LoadedLevel = -1;
        }

        internal static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (var c in go.components) c.destroyed = true;
            foreach (var child in go.transform.children) MarkDestroyed(child.go);
        }

        // ---- scenes
        internal static int SceneIndex(string name) => Scenes.FindIndex(s => s.name == name);

        static bool CheckScene(string name)
        {
            if (SceneIndex(name) >= 0) return true;
            Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
            return false;
        }

        internal static void RequestLoad(string name, bool additive) { if (CheckScene(name)) loadRequests.Add((name, additive)); }

        internal static AsyncOperation RequestLoadAsync(string name, bool additive)
        {
            if (!CheckScene(name)) return null;
            var op = new AsyncOperation { scene = name, additive = additive };
            asyncLoads.Add(op);
            return op;
        }

        static void ProcessLoads()
        {
            var requests = loadRequests.ToArray();
            loadRequests.Clear();
            foreach (var (name, additive) in requests) Load(name, additive);
            foreach (var op in asyncLoads.ToArray())
            {
                // Progress here is simulated, unlike Unity's real loading: it rises 0.3 per frame
                // and is capped at 0.9 until activation. With activation allowed, a request made
                // before frame 1 reads 0.3, 0.6 and 0.9 after frames 1 to 3, and the scene loads
                // in frame 4.
                if (op.progress >= 0.9f && op.allowSceneActivation)
                {
                    asyncLoads.Remove(op);
                    Load(op.scene, op.additive);
                    op.progress = 1f;
                    op.isDone = true;
                }
                else op.progress = Math.Min(0.9f, op.progress + 0.3f);
            }
        }

        internal static void Load(string name, bool additive)
        {
            int index = SceneIndex(name);
            if (!additive)
            {
                foreach (var go in Objects.ToArray())
                    if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
                LoadedLevelName = name;
                LoadedLevel = index;
            }
            BeginDefer();
            try { Scenes[index].build(); }
            catch (Exception ex) { LogException(ex); }
            finally { EndDefer(); }
        }

        // ---- the frame
        internal static void Frame()
        {
            Time.NextFrame();
            Input.NextFrame();
            ProcessLoads();
            Pass(-1);
            while (Time.TakeFixedStep()) Pass(2);
            Pass(0);
            RunCoroutines();
            RunInvokes();
            Pass(1);
            EndOfFrame();
        }

        static void Pass(int which)
        {
            for (int i = 0, n = behaviours.Count; i < n; i++) // behaviours added meanwhile wait for the next pass
            {
                var mb = behaviours[i];
                if (!mb.running || mb.destroyed) continue;
                if (!mb.started)
                {
                    mb.started = true;
                    Messages.Call(mb, "Start");
                    if (!mb.running || mb.destroyed) continue;
                }
                if (which < 0) continue;
                var call = Messages.Frame(mb, which);
                if (call == null) continue;
                try { call(); } catch (Exception ex) { LogException(ex); }
            }
        }

        static void RunCoroutines()
        {
            for (int i = 0, n = Routines.Count; i < n; i++)
            {
                var c = Routines[i];
                if (c.done) continue;
                if (c.owner.destroyed) c.Stop();
                else if (c.Ready) c.Step();
            }
            Routines.RemoveAll(c => c.done);
        }

        static void RunInvokes()
        {
            var due = Invokes.Where(i => Time.Reached(i.time)).OrderBy(i => i.time).ToArray();
            if (due.Length == 0) return;
            Invokes.RemoveAll(due.Contains);
            foreach (var i in due)
            {
                if (i.target.destroyed) continue;
                if (!Messages.Call(i.target, i.method))
                    Debug.LogError("Trying to Invoke method: " + i.target.GetType().Name + "." + i.method + " couldn't be called.");
            }
        }

        static void EndOfFrame()
        {
            if (destroyQueue.Count > 0)
            {
                var due = destroyQueue.Where(d => Time.Reached(d.time)).ToArray();
                destroyQueue.RemoveAll(d => Time.Reached(d.time));
                foreach (var d in due) DestroyNow(d.obj);
            }
            Objects.RemoveAll(g => g.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
        }

        internal static void Quit()
        {
            foreach (var mb in behaviours.ToArray())
                if (!mb.destroyed && mb.go.activeInHierarchy) Messages.Call(mb, "OnApplicationQuit");
        }
    }
}
