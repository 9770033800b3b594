/*
 * Helpers placed in the System namespace: a typed lookup over the bootstrapper's service registry,
 * a typed wrapper for string deserialization, and Task extensions that await a task and then run a
 * handler on the main thread through Dispatcher.RunOnMainThread.
 */
using global::System.Collections.Generic;
using global::System.Threading.Tasks;

namespace System
{
    /// <summary> The service locator: answers what the modules registered with ICompositionBatch.Register. </summary>
    public static class Service<T>
    {
        /// <summary>
        /// The cast throws InvalidCastException when the registered object is not a T.
        /// </summary>
        public static T GetInstance() => (T)EnCore.Bootstrapper.Services.Get(typeof(T));
    }

    public static class StringSerializerExtensions
    {
        public static T Deserialize<T>(this EnCore.Utils.IStringSerializer serializer, string data) => (T)serializer.Deserialize(data, typeof(T));
    }

    public static class UiTaskExtensions
    {
        /// <summary>
        /// If self faults, the exception propagates here and the handler does not run.
        /// </summary>
        public static async Task OnCompletedOnUI(this Task self, Func<Task> handler)
        {
            await self;
            await OnUI(handler);
        }

        /// <summary>
        /// The fault is handled rather than rethrown: the returned task completes normally unless
        /// the handler itself throws.
        /// </summary>
        public static async Task OnFaultOnUI(this Task self, Action<Exception> handler)
        {
            try
            {
                await self;
            }
            catch (Exception e)
            {
                await OnUI(() => { handler(e); return Task.CompletedTask; });
            }
        }

        public static async Task OnContinueOnUI(this Task self, Action handler)
        {
            try
            {
                await self;
            }
            finally
            {
                // Runs on success and on failure; any exception from self is rethrown only after
                // the handler has finished on the main thread.
                await OnUI(() => { handler(); return Task.CompletedTask; });
            }
        }

        static Task OnUI(Func<Task> work)
        {
            // Bridges the main-thread work back to the caller, so the returned task completes, or
            // faults with the work's exception, only after the work has run on the main thread.
            var done = new TaskCompletionSource<bool>();
            EnCore.Dispatcher.RunOnMainThread(async () =>
            {
                try
                {
                    await work();
                    done.SetResult(true);
                }
                catch (Exception e)
                {
                    done.SetException(e);
                }
            });
            return done.Task;
        }
    }
}
