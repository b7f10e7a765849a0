// Stand-in of the Unity engine: Coroutine, yield instructions, AsyncOperation, ResourceRequest (plain stand-in, not Unity's code).
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string scene;
        internal bool additive;
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal readonly string methodName;
        internal bool done;
        object wait;
        int waitFrame;
        double waitUntil;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner; this.routine = routine; this.methodName = methodName;
        }

        /// <summary>
        /// Any other yielded value, null included, resumes in the next frame's coroutine pass.
        /// Unlike Unity, there is no separate end-of-frame or fixed-update timing.
        /// </summary>
        internal bool Ready => wait switch
        {
            WaitForSeconds _ => Time.Reached(waitUntil) && Time.frameCount > waitFrame,
            Coroutine c => c.done,
            AsyncOperation op => op.isDone && Time.frameCount > waitFrame,
            _ => Time.frameCount > waitFrame,
        };

        internal void Step()
        {
            try
            {
                if (!routine.MoveNext()) { Stop(); return; }
                wait = routine.Current;
                waitFrame = Time.frameCount;
                if (wait is WaitForSeconds w) waitUntil = Time.timeD + w.seconds;
                else if (wait is IEnumerator nested) wait = owner.Start(nested, null);
            }
            catch (System.Exception ex) { Engine.LogException(ex); Stop(); }
        }

        internal void Stop()
        {
            done = true;
            owner.routines.Remove(this);
        }
    }
}
