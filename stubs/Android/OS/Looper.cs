// Stands in for Android.OS.Looper and Handler: the message queue of the device's single UI thread.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Android.OS
{
    public sealed class Looper
    {
        [ThreadStatic]
        static Looper current;

        readonly List<KeyValuePair<long, Action>> queue = new List<KeyValuePair<long, Action>>();
        bool quit;
        bool busy;

        public static Looper MainLooper { get; private set; }

        internal Thread Thread { get; private set; }

        /// <summary>Called with what a message threw; the device decides whether the app dies.</summary>
        internal Action<Exception> Uncaught;

        public static Looper MyLooper()
        {
            return current;
        }

        internal static long Now
        {
            get { return Environment.TickCount64; }
        }

        /// <summary>Starts the main thread and its queue; awaitable UI code continues on it.</summary>
        internal static Looper StartMain(Action<Exception> uncaught)
        {
            var looper = new Looper { Uncaught = uncaught };
            looper.Thread = new Thread(looper.Loop) { Name = "main", IsBackground = true };
            MainLooper = looper;
            looper.Thread.Start();
            return looper;
        }

        internal void Post(Action work, long delayMillis)
        {
            lock (queue)
            {
                long due = Now + Math.Max(0, delayMillis);
                int index = queue.Count;
                while (index > 0 && queue[index - 1].Key > due)
                {
                    index--;
                }
                queue.Insert(index, new KeyValuePair<long, Action>(due, work));
                Monitor.PulseAll(queue);
            }
        }

        /// <summary>True when nothing runs now and nothing is due within the horizon.</summary>
        internal bool IsIdle(long horizonMillis)
        {
            lock (queue)
            {
                return quit || (!busy && (queue.Count == 0 || queue[0].Key > Now + horizonMillis));
            }
        }

        internal bool IsQuit
        {
            get { lock (queue) { return quit; } }
        }

        internal void Quit()
        {
            lock (queue)
            {
                quit = true;
                queue.Clear();
                Monitor.PulseAll(queue);
            }
        }

        void Loop()
        {
            current = this;
            SynchronizationContext.SetSynchronizationContext(new LooperContext(this));
            while (true)
            {
                Action work;
                lock (queue)
                {
                    busy = false;
                    while (true)
                    {
                        if (quit)
                        {
                            return;
                        }
                        long wait = queue.Count == 0 ? Timeout.Infinite : queue[0].Key - Now;
                        if (queue.Count > 0 && wait <= 0)
                        {
                            work = queue[0].Value;
                            queue.RemoveAt(0);
                            busy = true;
                            break;
                        }
                        Monitor.Wait(queue, (int)Math.Min(wait, int.MaxValue));
                    }
                }
                try
                {
                    work();
                }
                catch (Exception e)
                {
                    // Unlike Android, where an exception that escapes a message ends the looper's
                    // thread and by default the app, this stub passes it to Uncaught and the loop
                    // goes on to the next message.
                    Uncaught?.Invoke(e);
                }
            }
        }

        sealed class LooperContext : SynchronizationContext
        {
            readonly Looper looper;

            public LooperContext(Looper looper)
            {
                this.looper = looper;
            }

            public override void Post(SendOrPostCallback d, object state)
            {
                looper.Post(() => d(state), 0);
            }
        }
    }

    public class Handler
    {
        readonly Looper looper;

        public Handler(Looper looper)
        {
            // Android's Handler fails at once when given a null looper, but this stub stores the
            // null and fails only at the first post.
            this.looper = looper;
        }

        public bool Post(Action action)
        {
            return PostDelayed(action, 0);
        }

        public bool PostDelayed(Action action, long delayMillis)
        {
            if (looper.IsQuit)
            {
                return false;
            }
            looper.Post(action, delayMillis);
            return true;
        }
    }
}
