using System.Runtime.CompilerServices;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Lets a value that loads asynchronously be awaited for its value.
    /// </summary>
    internal static class ValueAsyncExtensions
    {
        public static TaskAwaiter<T> GetAwaiter<T>(this IValueAsync<T> value) => value.GetValueAsync().GetAwaiter();
    }
}
