/*
 * Provides a mutual-exclusion lock usable from both synchronous and async code, built on a
 * single-slot SemaphoreSlim. Each way of entering returns an IDisposable whose Dispose releases
 * the slot, so callers hold the lock inside a using block. The class itself can be awaited to
 * enter.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal
{
    public sealed class AsyncLock
    {
        public IDisposable EnterLock()
        {
            var disposable = new LockReleaser(this);
            _lock.Wait();
            return disposable;
        }

        public async Task<IDisposable> EnterAsync()
        {
            var disposable = new LockReleaser(this);
            await _lock.WaitAsync();
            return disposable;
        }

        public TaskAwaiter<IDisposable> GetAwaiter()
            => EnterAsync().GetAwaiter();

        /// <summary>
        /// An initial count of 1 allows one holder at a time.
        /// </summary>
        private readonly SemaphoreSlim _lock = new SemaphoreSlim(1);

        internal class LockReleaser : IDisposable
        {
            private AsyncLock _owner;

            public LockReleaser(AsyncLock owner)
            {
                _owner = owner;
            }

            public void Dispose()
            {
                _owner._lock.Release();
                _owner = null;
            }
        }
    }
}
