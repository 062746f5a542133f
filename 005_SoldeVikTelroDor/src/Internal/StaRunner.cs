/*
 * Runs a function on a new single-threaded-apartment thread and passes its return value or
 * exception through the returned task.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class StaRunner
    {
        public static Task<T> RunOnStaThread<T>(Func<T> function)
        {
            var completionSource = new TaskCompletionSource<T>();
            var thread = new Thread(() =>
            {
                try { completionSource.SetResult(function()); }
                catch (Exception ex) { completionSource.SetException(ex); }
            });
            // Apartment state can only be set before Start, so this order is required.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            return completionSource.Task;
        }
    }
}
