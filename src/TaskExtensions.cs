/*
 * Reorders tasks by when they finish. Each input gets a continuation that fills the next free
 * TaskCompletionSource with its outcome, so the returned sequence yields the first-finished result
 * first.
 */
using System;using System.Collections.Generic;using System.Linq;using System.Threading;using System.Threading.Tasks;
 using NLog;
 
namespace BaseExtensions
{
    public static class TaskExtensions
    {
        public static IEnumerable<Task<T>> InCompletionOrder<T>(this IEnumerable<Task<T>> source)
        {
            List<Task<T>> inputTasks = source.ToList();

            // There is one slot per input, and the caller sees slot order, not input order.
            var boxes = inputTasks.Select(x => new TaskCompletionSource<T>()).ToList();

            int currentIndex = -1;
            foreach (var inputTask in inputTasks)
            {
                inputTask.ContinueWith(completed =>
                {
                    // Interlocked.Increment gives each finishing task a distinct slot index from 0
                    // upward, even when tasks finish at the same moment on different threads.
                    var bucket = boxes[Interlocked.Increment(ref currentIndex)];
                    PropagateResult(completed, bucket);
                },
                TaskContinuationOptions.ExecuteSynchronously);
            }

            return boxes.Select(box => box.Task);
        }

        private static void PropagateResult<T>(Task<T> completedTask, TaskCompletionSource<T> completionSource)
        {
            switch (completedTask.Status)
            {
                case TaskStatus.Canceled:
                    completionSource.TrySetCanceled();
                    break;
                case TaskStatus.Faulted:
                    if (completedTask.Exception != null)
                    {
                        // Passes the inner exceptions, so the slot's task faults with the original
                        // errors rather than with a nested AggregateException.
                        completionSource.TrySetException(completedTask.Exception.InnerExceptions);
                    }
                    break;
                case TaskStatus.RanToCompletion:
                    completionSource.TrySetResult(completedTask.Result);
                    break;
                default:
                    // ContinueWith runs only after the antecedent has reached one of the three
                    // final states above.
                    throw new ArgumentException("Task was not completed");
            }
        }
    }
}
