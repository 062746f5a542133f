using System;
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Makes a value that is computed by a task when it is asked for; when cached, the first task's result is kept.
/// </summary>
internal static class DeferredFactory
{
    public static IValueAsync<T> Create<T>(Func<Task<T>> load, bool cache) => new DeferredValue<T>(load, cache);

    private sealed class DeferredValue<T>(Func<Task<T>> load, bool cache) : IValueAsync<T>
    {
        private Task<T> loaded;

        public Task<T> GetValueAsync() => cache ? loaded ??= load() : load();
    }
}
