// Stand-in for Android.OS (Looper/Handler main loop with a SynchronizationContext, Bundle, Build, Vibrator) of Mono.Android.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.Runtime;

namespace Android.OS
{
    public enum BuildVersionCodes { Lollipop = 21, M = 23, N = 24, O = 26, P = 28, Q = 29 }

    public interface IBinder : IJavaObject { }
    public interface IParcelable : IJavaObject { }

    public class Binder : Java.Lang.Object, IBinder { }

    public static class BatteryManager
    {
        public const string ExtraLevel = "level";
    }

    public static class Build
    {
        // What device the app runs on, as the host sets it.
        public static string Fingerprint { get; set; } = "host/" + Environment.OSVersion.VersionString;

        public static class VERSION
        {
            public static BuildVersionCodes SdkInt { get; set; } = BuildVersionCodes.Q;
        }
    }

    public class Bundle : Java.Lang.Object, IParcelable
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public bool IsEmpty => values.Count == 0;
        public bool ContainsKey(string key) => values.ContainsKey(key);
        public ICollection<string> KeySet() => values.Keys.ToList();
        public object Get(string key) => values.TryGetValue(key, out var v) ? v : null;
        internal void Put(string key, object value) => values[key] = value;
        public void PutString(string key, string value) => values[key] = value;
        public void PutInt(string key, int value) => values[key] = value;
        public string GetString(string key) => Get(key) as string;
        public int GetInt(string key) => Get(key) is int i ? i : 0;
    }

    // A thread's message loop. The main one runs app code; a host drives it (Prepare + Loop, or RunUntilIdle in tests).
    public sealed class Looper
    {
        [ThreadStatic] static Looper current;
        static Looper main;
        readonly object gate = new object();
        readonly List<(long Due, long Seq, Action Action)> queue = new List<(long, long, Action)>();
        readonly Stopwatch clock = Stopwatch.StartNew();
        long seq;
        bool quit;

        Looper(Thread thread) { Thread = thread; }

        public Thread Thread { get; }
        public bool IsCurrentThread => Thread.CurrentThread == Thread;

        static readonly object mainGate = new object();

        // The main looper; when no host prepared one, a thread of its own is started for it on first use.
        public static Looper MainLooper
        {
            get
            {
                if (main == null)
                    lock (mainGate)
                        if (main == null) StartMainThread();
                return main;
            }
        }

        public static Looper MyLooper() => current;

        // Starts a thread that prepares the main looper and loops; returns the looper once it runs.
        public static Looper StartMainThread()
        {
            var ready = new TaskCompletionSource<Looper>();
            var thread = new Thread(() =>
            {
                Prepare();
                ready.SetResult(current);
                Loop();
            }) { IsBackground = true, Name = "main" };
            thread.Start();
            lock (mainGate)
            {
                if (main != null) throw new InvalidOperationException("The main Looper has already been prepared.");
                return main = ready.Task.Result;
            }
        }

        // Runs the action on the looper thread and waits for it; its exception is rethrown here.
        public void Send(Action action)
        {
            if (IsCurrentThread) { action(); return; }
            var done = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            Post(() =>
            {
                try { action(); done.SetResult(true); }
                catch (Exception e) { done.SetException(e); }
            }, 0);
            done.Task.GetAwaiter().GetResult();
        }

        public static void Prepare()
        {
            if (current != null) throw new InvalidOperationException("Only one Looper may be created per thread");
            current = new Looper(Thread.CurrentThread);
            SynchronizationContext.SetSynchronizationContext(new LooperSynchronizationContext(current));
        }

        public static void PrepareMainLooper()
        {
            lock (mainGate)
            {
                if (main != null) throw new InvalidOperationException("The main Looper has already been prepared.");
                if (current == null) Prepare();
                main = current;
            }
        }

        // Runs messages on the calling (looper) thread until Quit.
        public static void Loop()
        {
            var looper = current ?? throw new InvalidOperationException("No Looper; Looper.Prepare() wasn't called on this thread.");
            while (true)
            {
                Action next;
                lock (looper.gate)
                {
                    while (true)
                    {
                        if (looper.quit) { looper.quit = false; return; }
                        if ((next = looper.TakeDue(out var wait)) != null) break;
                        Monitor.Wait(looper.gate, wait);
                    }
                }
                // Android would end the app here; the stand-in prints it as logcat does and goes on, so a host keeps running.
                try { next(); }
                catch (Exception e) { Console.Error.WriteLine("E/AndroidRuntime: FATAL EXCEPTION: main " + e); }
            }
        }

        public void Quit()
        {
            lock (gate) { quit = true; Monitor.PulseAll(gate); }
        }

        public void Post(Action action, long delayMillis)
        {
            lock (gate)
            {
                queue.Add((clock.ElapsedMilliseconds + Math.Max(0, delayMillis), seq++, action));
                Monitor.PulseAll(gate);
            }
        }

        // Runs now when on the looper thread, else queues it.
        public void Run(Action action)
        {
            if (IsCurrentThread) action();
            else Post(action, 0);
        }

        Action TakeDue(out int wait)
        {
            wait = Timeout.Infinite;
            if (queue.Count == 0) return null;
            var first = queue.OrderBy(m => m.Due).ThenBy(m => m.Seq).First();
            var now = clock.ElapsedMilliseconds;
            if (first.Due > now)
            {
                wait = (int)Math.Min(int.MaxValue, first.Due - now);
                return null;
            }
            queue.Remove(first);
            return first.Action;
        }

        // Runs every message that is due, including those they post, until none is due; returns how many ran.
        public int RunUntilIdle()
        {
            if (!IsCurrentThread) throw new InvalidOperationException("RunUntilIdle must be called on the looper's thread");
            int count = 0;
            while (true)
            {
                Action next;
                lock (gate) next = TakeDue(out _);
                if (next == null) return count;
                next();
                count++;
            }
        }

        // Runs messages for the given time, waiting for delayed ones and work posted from other threads.
        public void RunFor(TimeSpan time)
        {
            var end = clock.ElapsedMilliseconds + (long)time.TotalMilliseconds;
            while (true)
            {
                RunUntilIdle();
                var left = end - clock.ElapsedMilliseconds;
                if (left <= 0) return;
                lock (gate)
                    if (TakeDueless(out var wait)) Monitor.Wait(gate, (int)Math.Min(left, wait < 0 ? left : wait));
            }
        }

        bool TakeDueless(out int wait)
        {
            wait = -1;
            if (queue.Count == 0) return true;
            var due = queue.Min(m => m.Due) - clock.ElapsedMilliseconds;
            wait = (int)Math.Max(0, due);
            return due > 0;
        }

        sealed class LooperSynchronizationContext : SynchronizationContext
        {
            readonly Looper looper;
            public LooperSynchronizationContext(Looper looper) { this.looper = looper; }
            public override void Post(SendOrPostCallback d, object state) => looper.Post(() => d(state), 0);

            public override void Send(SendOrPostCallback d, object state)
            {
                if (looper.IsCurrentThread) { d(state); return; }
                using var done = new ManualResetEventSlim();
                looper.Post(() => { try { d(state); } finally { done.Set(); } }, 0);
                done.Wait();
            }

            public override SynchronizationContext CreateCopy() => this;
        }
    }

    public class Handler : Java.Lang.Object
    {
        readonly Looper looper;
        public Handler() : this(Looper.MyLooper() ?? Looper.MainLooper) { }
        public Handler(Looper looper) { this.looper = looper; }
        public bool Post(Action action) { looper.Post(action, 0); return true; }
        public bool PostDelayed(Action action, long delayMillis) { looper.Post(action, delayMillis); return true; }
    }

    // The vibrator prints what it is asked to do; whether the device has one is the host's to set.
    public class Vibrator : Java.Lang.Object
    {
        public static bool Present { get; set; } = true;
        public bool HasVibrator => Present;
        public void Vibrate(long milliseconds) => Console.WriteLine($"[vibrate {milliseconds}ms]");
        public void Vibrate(long[] pattern, int repeat) => Console.WriteLine($"[vibrate pattern {string.Join(",", pattern)} repeat {repeat}]");
        public void Cancel() => Console.WriteLine("[vibrate cancel]");
    }
}
