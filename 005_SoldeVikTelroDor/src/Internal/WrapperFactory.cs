/*
 * Wraps an awaitable query in a new AsyncLoadedCollection of the same element type.
 */
namespace SoldeVik.TelroDor.Internal;

internal static class WrapperFactory
{
    public static AsyncLoadedCollection<T> Wrap<T>(IAwaitableQuery<T> query)
    {
        return new AsyncLoadedCollection<T>(query);
    }
}
