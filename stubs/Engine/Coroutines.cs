// Stand-in for the Unity engine's coroutine types: Coroutine and the yield instructions it waits on.
using System.Collections;
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal object waiting;
        int waitFrame;
        double resumeAt;

        internal void Wait(object y)
        {
            waiting = y;
            waitFrame = Engine.FrameCount;
            // Both waits count the simulated Engine.Clock, which is not scaled by
            // Engine.TimeScale, unlike Unity, where WaitForSeconds follows scaled game time and
            // WaitForSecondsRealtime follows real time.
            resumeAt = y is WaitForSeconds w ? Engine.Clock + w.seconds * 0.999999
                : y is WaitForSecondsRealtime r ? Engine.Clock + r.waitTime * 0.999999 : 0;
        }

        /// <summary>Whether the coroutine may go on now; endOfFrame is the check after LateUpdate.</summary>
        internal bool Ready(bool endOfFrame)
        {
            switch (waiting)
            {
                case WaitForEndOfFrame _: return endOfFrame;
                case Coroutine c: return !endOfFrame && c.done;
                case AsyncOperation a: return !endOfFrame && a.isDone;
                case CustomYieldInstruction y: return !endOfFrame && !y.keepWaiting;
                default: return !endOfFrame && Engine.FrameCount > waitFrame && Engine.Clock >= resumeAt;
            }
        }
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForSecondsRealtime : YieldInstruction
    {
        public float waitTime;
        public WaitForSecondsRealtime(float time) { waitTime = time; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }

    }
}
