using System;
using System.Collections.Generic;
using System.Threading;
using Mivivex.XAGE.dll;

namespace Mivivex.XAGE.Global
{
    /// <summary>
    /// One run of a script method on its own thread. Only one side runs at a time: whoever calls
    /// AdvanceScriptAndPauseMain (the main loop or another script) waits while this script runs,
    /// and carries on once the script blocks again or ends.
    /// </summary>
    public class TaskScript
    {
        /// <summary>
        /// The script whose thread is the calling thread; null on every other thread.
        /// </summary>
        [ThreadStatic]
        internal static TaskScript Current;

        private readonly TaskScriptEngine engine;
        private readonly ExternalMethod method;
        private readonly SemaphoreSlim resume = new SemaphoreSlim(0);
        private readonly SemaphoreSlim yielded = new SemaphoreSlim(0);
        private OnFinishEvent onFinishEvent;
        private bool parked = true;
        private bool killed;
        private bool waiting;
        private float waitTime;

        public string Name { get { return method.Name; } }
        public bool Repeating { get; private set; }

        internal TaskScript(TaskScriptEngine engine, ExternalMethod method, bool repeating, OnFinishEvent onFinishEvent)
        {
            this.engine = engine;
            this.method = method;
            this.onFinishEvent = onFinishEvent;
            Repeating = repeating;
        }

        /// <summary>
        /// Hands the script to an idle script thread and waits until it first blocks or ends.
        /// </summary>
        internal void Start()
        {
            Worker.Take().Run(this);
            AdvanceScriptAndPauseMain();
        }

        private void Run(Worker worker)
        {
            resume.Wait();
            try
            {
                method.Call();
            }
            catch (Exception e)
            {
                // An error ends this script only; a kill also ends here.
                if (!killed)
                    DebugInfo.OutputError("Script " + Name + " failed: " + e);
            }

            engine.Remove(this);
            if (!killed && onFinishEvent != null)
                engine.Game.FireOnFinishEventFromMainThread(onFinishEvent);
            worker.Release();
            yielded.Release();
        }

        /// <summary>
        /// Lets a blocked script go on and waits until it blocks again or ends. Does nothing for a
        /// script that is not blocked (running, or already ended).
        /// </summary>
        public void AdvanceScriptAndPauseMain()
        {
            if (!parked)
                return;
            parked = false;

            TaskScript previous = engine.CurrentBlockingScript;
            engine.CurrentBlockingScript = this;
            resume.Release();
            if (TaskScriptEngine.IsMainThread())
            {
                while (!yielded.Wait(1))
                    XNAGame.RunGameThreadWork();
            }
            else
                yielded.Wait();
            engine.CurrentBlockingScript = previous;
        }

        /// <summary>
        /// Called on this script's own thread: hands control back and waits to be advanced.
        /// </summary>
        internal void Block()
        {
            if (!killed)
            {
                parked = true;
                yielded.Release();
                resume.Wait();
            }

            if (killed)
                throw new OperationCanceledException("Script " + Name + " killed");
        }

        /// <summary>
        /// Ends a blocked script: it wakes, leaves its method through an exception and runs no
        /// finish event.
        /// </summary>
        internal void Kill()
        {
            killed = true;
            AdvanceScriptAndPauseMain();
        }

        /// <summary>
        /// The finish event is dropped, so the end of this script no longer triggers it.
        /// </summary>
        public void RemoveOnFinishEvent()
        {
            onFinishEvent = null;
        }

        /// <summary>
        /// The next Block waits until UpdateAll has counted these seconds down.
        /// </summary>
        public void SetWaitTime(float seconds)
        {
            waitTime = seconds;
            waiting = true;
        }

        internal void CountDownWait(float seconds)
        {
            if (!parked || !waiting)
                return;

            waitTime -= seconds;
            if (waitTime <= 0)
            {
                waiting = false;
                AdvanceScriptAndPauseMain();
            }
        }

        public override string ToString()
        {
            return Name + (Repeating ? " (repeating)" : "") + (waiting ? " wait " + waitTime.ToString("0.00") : "");
        }

        /// <summary>
        /// A script thread. Threads are kept when their script ends and reused, because repeating
        /// methods start scripts every tick.
        /// </summary>
        private class Worker
        {
            private static readonly Stack<Worker> idle = new Stack<Worker>();
            private readonly SemaphoreSlim go = new SemaphoreSlim(0);
            private TaskScript script;

            internal static Worker Take()
            {
                lock (idle)
                {
                    if (idle.Count > 0)
                        return idle.Pop();
                }

                Worker worker = new Worker();
                new Thread(worker.Loop) { IsBackground = true, Name = "Script" }.Start();
                return worker;
            }

            internal void Run(TaskScript script)
            {
                this.script = script;
                go.Release();
            }

            internal void Release()
            {
                lock (idle)
                    idle.Push(this);
            }

            private void Loop()
            {
                while (true)
                {
                    go.Wait();
                    Current = script;
                    Current.Run(this);
                }
            }
        }
    }
}
