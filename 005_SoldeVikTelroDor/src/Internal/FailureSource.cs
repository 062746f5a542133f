/*
 * Subclasses implement ExecuteOperation and pass exceptions to OnFailure, which raises Failed for
 * subscribers; a static helper wraps a task-producing delegate in an AsyncResource.
 */
using System;
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Base for operations that report failures through the <see cref="Failed"/> event
    /// and create <see cref="AsyncResource{T}"/> instances.
    /// </summary>
    internal abstract class FailureSource : IValidatable2
    {
        public event EventHandler<FailureEventArgs> Failed;

        public class FailureEventArgs : EventArgs
        {

            public FailureEventArgs(Exception ex)
            {
                Exception = ex;
            }
            public Exception Exception { get; private set; }
        }

        protected abstract void ExecuteOperation();

        protected virtual void OnFailure(FailureEventArgs args)
        {
            // Reading the event once means the null check and the call use the same delegate, even
            // if subscribers change meanwhile.
            var handler = this.Failed;
            handler?.Invoke(this, args);
        }

        public static AsyncResource<T> CreateTaskDelegate<T>(Func<Task<T>> initialize) where T : class
        {
            return new AsyncResource<T>(initialize);
        }

        /// <summary>
        /// Explicit implementation, so Validate is callable only through an IValidatable2
        /// reference.
        /// </summary>
        void IValidatable2.Validate()
        {
            ObjectReleaser.Release(this);
        }
    }
}
