// Stand-in for ZXing.Net.Mobile (camera barcode scanner): the scanned code comes from the host through MobileBarcodeScanner.Deliver.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ZXing
{
    public class Result
    {
        public Result(string text) { Text = text; }
        public string Text { get; }
    }
}

namespace ZXing.Mobile
{
    public class MobileBarcodeScanner
    {
        static readonly List<TaskCompletionSource<Result>> pending = new List<TaskCompletionSource<Result>>();

        public static void Initialize(Android.App.Application app) { }

        // Whether a camera scan waits for a code.
        public static bool IsScanning { get { lock (pending) return pending.Count > 0 || ZXingScannerFragment.Active.Any(); } }

        // Opens the camera; the task ends when the host delivers a code (or null when it cancels).
        public Task<Result> Scan()
        {
            var scan = new TaskCompletionSource<Result>(TaskCreationOptions.RunContinuationsAsynchronously);
            lock (pending) pending.Add(scan);
            Console.WriteLine("[camera scanner open]");
            return scan.Task;
        }

        // The host shows a code to the camera: an open scan gets it, else every scanning fragment; false when nothing scans.
        public static bool Deliver(string text)
        {
            TaskCompletionSource<Result> scan;
            lock (pending)
            {
                scan = pending.FirstOrDefault();
                if (scan != null) pending.RemoveAt(0);
            }
            if (scan != null) return scan.TrySetResult(new Result(text));
            var fragments = ZXingScannerFragment.Active.ToList();
            fragments.ForEach(f => f.Deliver(new Result(text)));
            return fragments.Count > 0;
        }

        // The user closes the camera without a code.
        public static void Cancel()
        {
            List<TaskCompletionSource<Result>> all;
            lock (pending) { all = pending.ToList(); pending.Clear(); }
            all.ForEach(s => s.TrySetResult(null));
        }
    }

    public class ZXingScannerFragment : AndroidX.Fragment.App.Fragment
    {
        static readonly List<ZXingScannerFragment> active = new List<ZXingScannerFragment>();
        Action<Result> callback;

        internal static IEnumerable<ZXingScannerFragment> Active { get { lock (active) return active.ToList(); } }

        public void StartScanning(Action<Result> scanResultHandler)
        {
            callback = scanResultHandler;
            lock (active) if (!active.Contains(this)) active.Add(this);
            Console.WriteLine("[camera scanner continuous]");
        }

        public void StopScanning()
        {
            lock (active) active.Remove(this);
        }

        internal void Deliver(Result result) => callback?.Invoke(result);
    }
}
