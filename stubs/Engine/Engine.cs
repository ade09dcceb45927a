// Stand-in for the Unity engine's player loop: a simulated clock (1/60 s a frame) and the frame order
// FixedUpdate, Update, coroutines, Invoke timers, tweens, LateUpdate, end-of-frame work. As in Unity, code
// awaited inside a frame resumes on the loop (at the start of a later frame), not on a pool thread.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;

namespace StandIn
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;
        public static int FrameCount;
        public static double Clock;
        public static float TimeScale = 1f;
        public static TextWriter Out = Console.Out;

        /// <summary>Work posted from outside the loop (network answers): runs at the start of the next frame.</summary>
        static readonly List<Action> posted = new List<Action>();
        /// <summary>Runs after Invoke timers each frame: tweens hook in here.</summary>
        public static event Action TweenUpdate;
        /// <summary>Runs at the start of each frame, before FixedUpdate: the network stand-ins hook in here.</summary>
        public static event Action FrameStart;
        /// <summary>Work to do at the end of the frame (destroys, scene loads, WaitForEndOfFrame).</summary>
        internal static readonly List<Action> EndOfFrame = new List<Action>();

        public static void Post(Action action) { lock (posted) posted.Add(action); }

        public static void Print(string line) { lock (Out) Out.WriteLine(line); }

        /// <summary>Prints an exception as the engine's console does; the frame goes on.</summary>
        public static void Report(Exception e)
        {
            while (e is System.Reflection.TargetInvocationException && e.InnerException != null) e = e.InnerException;
            var frames = (e.StackTrace ?? "").Split('\n').Where(l => !l.Contains(" System.Reflection.") && !l.Contains(" StandIn."));
            Print(e.GetType().Name + ": " + e.Message + "\n" + string.Join("\n", frames));
        }

        public static void Safe(Action action)
        {
            try { action(); } catch (Exception e) { Report(e); }
        }

        /// <summary>The loop's synchronization context: awaited continuations are posted to the next frame.</summary>
        sealed class Loop : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) => Engine.Post(() => d(state));
            public override SynchronizationContext CreateCopy() => this;
        }

        static readonly Loop loop = new Loop();

        /// <summary>Runs one frame of 1/60 s.</summary>
        public static void Frame()
        {
            var outer = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(loop);
            try { RunFrame(); }
            finally { SynchronizationContext.SetSynchronizationContext(outer); }
        }

        static void RunFrame()
        {
            FrameCount++;
            Clock += FrameTime;
            Action[] work;
            lock (posted) { work = posted.ToArray(); posted.Clear(); }
            foreach (var a in work) Safe(a);
            if (FrameStart != null) foreach (Action a in FrameStart.GetInvocationList()) Safe(a);
            Runtime.Tick();
            if (TweenUpdate != null) foreach (Action a in TweenUpdate.GetInvocationList()) Safe(a);
            Runtime.LateTick();
            while (EndOfFrame.Count > 0)
            {
                var end = EndOfFrame.ToArray();
                EndOfFrame.Clear();
                foreach (var a in end) Safe(a);
            }
            FrameEnd?.Invoke();
        }

        /// <summary>Runs last in each frame (input that lasts one frame is cleared here).</summary>
        public static event Action FrameEnd;

        /// <summary>Runs frames for that much game time.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-6);
            for (int i = 0; i < frames; i++) Frame();
        }

        /// <summary>Forgets every object, timer and scene: a new engine (tests).</summary>
        public static void Reset()
        {
            Runtime.Reset();
            lock (posted) posted.Clear();
            EndOfFrame.Clear();
            FrameCount = 0;
            Clock = 0;
            TimeScale = 1f;
            Reset_?.Invoke();
        }

        /// <summary>Other stand-ins clear their own state here on Reset.</summary>
        public static event Action Reset_;
    }
}
