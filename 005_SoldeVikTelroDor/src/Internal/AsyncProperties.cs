/*
 * Wraps an asynchronous provider function as a lazily loaded, bindable value. The first read of
 * Value or ValueAsync calls the provider and keeps its task. Continuations on that task store the
 * result and update the IsValueProviding and IsValueProvided flags, each raising PropertyChanged
 * through ObservableObject. Refresh and Reset clear the provided flag so the provider runs again.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal
{
    public sealed class AsyncProperties
    {
        public static class AsyncPropertyFactory
        {
            public static AsyncProperty<T> CreateAsyncProperty<T>(Func<Task<T>> providerFunc, T defaultValue = default)
            {
                return new AsyncProperty<T>(providerFunc, defaultValue);
            }
        }

        // Async property with caching and PropertyChanged via ObservableObject
        public class AsyncProperty<T> : ObservableObject
        {
            private readonly Func<Task<T>> _providerFunc;
            private bool _isValueProvided;
            private bool _isProviding;
            private T _value;
            private Exception _exception;
            private Task<T> _providingTask;

            public AsyncProperty(Func<Task<T>> providerFunc, T defaultValue = default)
            {
                if (providerFunc == null) throw new ArgumentNullException(nameof(providerFunc));
                _providerFunc = providerFunc;
                _value = defaultValue;
            }

            /// <summary>
            /// Reading Value starts loading as a side effect and never waits. Example: with
            /// defaultValue 0, the first read returns 0 and calls the provider; when its task
            /// completes with 42, PropertyChanged fires for Value and later reads return 42.
            /// </summary>
            public T Value
            {
                get
                {
                    lock (this)
                    {
                        if (!IsValueProvided) StartProvideValue();
                        return _value;
                    }
                }
            }

            public Task<T> ValueAsync
            {
                get
                {
                    lock (this)
                    {
                        // A completed value is wrapped in a finished task, so the provider is not
                        // called again.
                        if (IsValueProvided) return Task.FromResult(_value);
                        if (!IsValueProviding) StartProvideValue();
                        return _providingTask;
                    }
                }
            }

            public bool IsValueProvided
            {
                get => _isValueProvided;
                private set => SetProperty(ref _isValueProvided, value);
            }

            public bool IsValueProviding
            {
                get => _isProviding;
                private set => SetProperty(ref _isProviding, value);
            }

            public Exception Exception
            {
                get => _exception;
                private set => SetProperty(ref _exception, value);
            }

            public bool TryGetValue(out T value)
            {
                value = IsValueProvided ? _value : default;
                return IsValueProvided;
            }

            public void Refresh()
            {
                // If a load is already running, StartProvideValue returns early, so Refresh relies
                // on that running load instead of starting a second one.
                IsValueProvided = false;
                StartProvideValue();
            }

            public void Reset()
            {
                // Clearing the value first means readers see the default, not the old value, while
                // the reload runs.
                _value = default;
                RaisePropertyChangedFor(() => Value);
                Refresh();
            }

            // TaskAwaiter<T> (no Task<> wrapper)
            public TaskAwaiter<T> GetAwaiter()
            {
                return ValueAsync.GetAwaiter();
            }

            private void StartProvideValue()
            {
                // The providing flag prevents overlapping provider calls; only the continuations
                // below clear it.
                if (IsValueProviding) return;
                IsValueProviding = true;

                _providingTask = _providerFunc();
                // If the provider returns null accidentally, guard against NRE
                if (_providingTask == null)
                {
                    return;
                }

                // Success goes to OnValueProvided. A fault clears the providing flag and keeps the
                // first inner exception; because IsValueProvided stays false, the next Value read
                // calls the provider again.
                _providingTask.ContinueWith(OnValueProvided, TaskContinuationOptions.OnlyOnRanToCompletion);

                _providingTask.ContinueWith(task =>
                {
                    IsValueProviding = false;
                    if (task.Exception != null)
                        Exception = task.Exception.InnerExceptions.First();
                }, TaskContinuationOptions.OnlyOnFaulted);
            }

            private void OnValueProvided(Task<T> task)
            {
                // The value is stored before IsValueProvided turns true, so a listener reacting to
                // that flag reads the new value.
                _value = task.Result;
                IsValueProviding = false;
                IsValueProvided = true;
                RaisePropertyChangedFor(() => Value);
            }
        }
    }
}
