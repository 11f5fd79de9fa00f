using System;
using System.Threading;
using System.Threading.Tasks;

namespace IxriVex
{
    /// <summary>
    /// Provide useful extensions on task.
    /// </summary>
    public static class TaskExtensions
    {
        /// <summary>
        /// Wait for task to be completed asynchronously.
        /// </summary>
        public static async Task<T> WaitAsync<T>(this Task<T> task, CancellationToken token = default)
        {
            // Continuations run asynchronously so cancelling the token does not run the awaiting
            // code inline inside the Register callback.
            TaskCompletionSource<bool> tcs = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);

            using (token.Register(() => tcs.TrySetCanceled()))
            {
                // WhenAny never throws, so a faulted or cancelled task is only observed by the
                // await below.
                await Task.WhenAny(task, tcs.Task).ConfigureAwait(false);

                // Cancellation wins even when the task finished at the same moment; the task keeps
                // running and is not cancelled.
                token.ThrowIfCancellationRequested();

                // Already completed here unless the token fired, so this rethrows the task's own
                // exception unwrapped.
                return await task;
            }
        }

        /// <summary>
        /// Wait for task to be completed asynchronously.
        /// </summary>
        public static async Task WaitAsync(this Task task, CancellationToken token = default)
        {
            // Without RunContinuationsAsynchronously, the code after the await may run on the
            // thread that calls Cancel.
            TaskCompletionSource<bool> tcs = new TaskCompletionSource<bool>();

            using (token.Register(() => tcs.TrySetCanceled()))
            {
                await Task.WhenAny(task, tcs.Task).ConfigureAwait(false);

                token.ThrowIfCancellationRequested();

                await task;
            }
        }

        /// <summary>
        /// Wait for task to be completed.
        /// </summary>
        public static void WaitSync(this Task task)
        {
            try 
            {
                // Wait wraps failures in AggregateException; the base exception is rethrown so
                // callers catch the real type.
                task.Wait();
            }
            catch (AggregateException exception)
            {
                // Rethrowing this way resets the stack trace of the inner exception.
                throw exception.GetBaseException();
            }
        }

        /// <summary>
        /// Wait for task to be completed.
        /// </summary>
        public static T WaitSync<T>(this Task<T> task)
        {
            try
            {
                task.Wait();

                return task.Result;
            }
            catch (AggregateException exception)
            {
                throw exception.GetBaseException();
            }
        }
    }
}
