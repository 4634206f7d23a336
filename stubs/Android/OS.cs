// Stand-in for Android.OS of Mono.Android: Bundle, Build.VERSION, and the main Looper with its
// Handler. The looper's clock is virtual: a message posted with a delay runs only when the host
// advances the clock past it (AdvanceBy), so "30 s later" happens when the host says so.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.Runtime;

namespace Android.OS
{
    public sealed class Bundle
    {
    }

    public enum BuildVersionCodes
    {
        P = 28,
        Tiramisu = 33,
        UpsideDownCake = 34,
    }

    public static class Build
    {
        public static class VERSION
        {
            public static BuildVersionCodes SdkInt => BuildVersionCodes.UpsideDownCake;
        }
    }

    public sealed class Looper
    {
        private readonly Thread _thread = Thread.CurrentThread;
        private readonly List<(long When, long Seq, Action Action)> _queue = new();
        private long _seq;
        private long _uptimeMillis;

        private Looper()
        {
        }

        public static Looper MainLooper { get; private set; }

        /// <summary>Makes the calling thread the UI thread (the host calls this first).</summary>
        public static void PrepareMainLooper() => MainLooper = new Looper();

        internal bool IsCurrentThread => Thread.CurrentThread == _thread;

        internal void Enqueue(Action action, long delayMillis)
        {
            lock (_queue)
            {
                _queue.Add((_uptimeMillis + Math.Max(0, delayMillis), _seq++, action));
            }
        }

        /// <summary>
        /// Host: moves the clock on by that many milliseconds on the UI thread, running every message
        /// that falls due on the way, in time order; AdvanceBy(0) runs what is due now. Returns how many ran.
        /// An exception escaping a message is raised to AndroidEnvironment and then crashes the caller, as on a phone.
        /// </summary>
        public int AdvanceBy(long millis)
        {
            long target;
            lock (_queue)
            {
                target = _uptimeMillis + millis;
            }

            var ran = 0;
            while (true)
            {
                (long When, long Seq, Action Action) next;
                lock (_queue)
                {
                    next = _queue.Where(m => m.When <= target).OrderBy(m => m.When).ThenBy(m => m.Seq).FirstOrDefault();
                    if (next.Action == null)
                    {
                        _uptimeMillis = target;
                        return ran;
                    }

                    _queue.Remove(next);
                    _uptimeMillis = Math.Max(_uptimeMillis, next.When);
                }

                try
                {
                    next.Action();
                }
                catch (Exception e)
                {
                    AndroidEnvironment.Raise(e);
                    throw;
                }

                ran++;
            }
        }
    }

    public class Handler
    {
        private readonly Looper _looper;

        public Handler(Looper looper) => _looper = looper;

        public bool PostDelayed(Action action, long delayMillis)
        {
            _looper.Enqueue(action, delayMillis);
            return true;
        }
    }
}
