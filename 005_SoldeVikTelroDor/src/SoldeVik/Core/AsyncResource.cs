/*
 * Builds a resource once through the supplied asynchronous factory and hands the same instance to
 * every caller. The first caller runs the factory under an async lock and completes a shared
 * completion source. Callers arriving meanwhile await that source. Once the resource is stored,
 * Value returns it directly, the Provided subscribers are raised, and Use, await and the implicit
 * conversion all go through Value. A reset clears the stored state so the next request runs the
 * factory again.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using SoldeVik.Common;
using SoldeVik.TelroDor;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.Core
{
    public class AsyncResource<TResource>
        : AsyncResource
        where TResource : class
    {
        /// <summary>
        /// Completed once with the built resource. Callers that see initialization already started
        /// await this task instead of queuing on the lock.
        /// </summary>
        private TaskCompletionSource<TResource> _completionSource = new TaskCompletionSource<TResource>();
        private readonly Func<Task<TResource>> _resourceProviderFunc;
        private readonly AsyncLock _lock = new AsyncLock();
        private TResource _resource;
        private Task<TResource> _initializingTask;
        private bool _isProvided = false;
        private EventHandler _provided;


        public AsyncResource(Func<Task<TResource>> resourceProviderFunc)
        {
            _resourceProviderFunc = resourceProviderFunc;
        }
        public bool IsProvided
        {
            get => _isProvided;
            private set => _isProvided = value;
        }
       
        public Task<TResource> Value
        {
            get
            {
                // Fast path: after the resource is provided, the factory and the lock are skipped.
                if (IsProvided)
                {
                    return _resource.AsTask();
                }
               
                return GetValueAsync();
            }
        }

        public TResource ResultValue => _resource;
      
        private async Task<TResource> GetValueAsync()
        {
            // Initialization already started: wait for its result
            if (_initializingTask != null)
                return await _completionSource.Task;

            // The check is repeated under the lock because a caller that waited here while another
            // built the resource must not call the factory a second time.
            using (await _lock.LockAsync())
            {
                if (_initializingTask != null)
                    return await _completionSource.Task.Fast();

                TResource resource;
                try
                {
                    _initializingTask = _resourceProviderFunc();
                    resource = await _initializingTask;
                }
                catch (Exception ex)
                {
                    _initializingTask = _completionSource.Task;
                    _completionSource.SetException(ex);
                    throw;
                }

                // The resource is stored and the source completed before IsProvided becomes true,
                // so the fast path in Value reads an assigned resource.
                _resource = resource;
                _completionSource.SetResult(_resource);
                IsProvided = true;

                // Subscribers run synchronously while the lock is still held.
                if(_provided != null)
                    _provided(this, EventArgs.Empty);

                return _resource;
            }
        }
      
        /// <summary>
        /// Starts building without waiting for it. Because async void cannot be awaited, failures
        /// are passed to the base class through SetFault instead of reaching the caller.
        /// </summary>
        public async void StartProvide()
        {
            try
            {
                if (IsProvided)
                    return;

                await GetValueAsync().Fast();
            }
            catch (Exception ex)
            {
                base.SetFault(ex.GetDERootException());
            }
        }

        public async Task<TOutput> Use<TOutput>(Func<TResource, TOutput> func)
        {
            var resource = await Value;
            var result = func(resource);

            return result;
        }
    
        public async Task<TOutput> Use<TOutput>(Func<TResource, Task<TOutput>> func)
        {
            var resource = await Value;
            var result = await func(resource);
            return result;
        }

      
        /// <summary>
        /// Each accessor reads the current delegate, builds the combined or reduced one, and swaps
        /// it in only if the field is unchanged. On a race it retries, so concurrent subscriptions
        /// are not lost.
        /// </summary>
        public event EventHandler Provided
        {
            add
            {
                EventHandler original;
                EventHandler current;
                do
                {
                    original = _provided;
                    EventHandler comparedTo = original;

                    EventHandler newValue = (EventHandler)Delegate.Combine(comparedTo, value);
                    current = Interlocked.CompareExchange(ref _provided, newValue, comparedTo);
                } while (original != current);
            }
            remove
            {
                EventHandler original;
                EventHandler current;
                do
                {
                    original = _provided;
                    EventHandler comparedTo = original;

                    EventHandler newValue = (EventHandler)Delegate.Remove(comparedTo, value);
                    current = Interlocked.CompareExchange(ref _provided, newValue, comparedTo);
                } while (original != current);
            }
        }


        /// <summary>
        /// Allows await to be applied to the instance itself.
        /// </summary>
        public TaskAwaiter<TResource> GetAwaiter()
        {
            return Value.GetAwaiter();
        }

        protected override void OnReset()
        {
            // With these cleared, the next access through Value runs the factory again.
            IsProvided = false;
            _completionSource = new TaskCompletionSource<TResource>();
            _initializingTask = null;
            _resource = default;    
           
        }

        public static implicit operator Task<TResource>(AsyncResource<TResource> asyncResource)
        {
            // A null instance converts to a completed task whose result is null.
            if (asyncResource is null)
            {
                return Task.FromResult<TResource>(default);
            }
            else
            {
                return asyncResource.Value;
            }
        }
       
    }
}
