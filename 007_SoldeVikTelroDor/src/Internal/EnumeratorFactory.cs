namespace SoldeVik.TelroDor.Internal;

internal static class EnumeratorFactory
{
    public static CachedResource.ItemEnumerator enk(int state) => new CachedResource.ItemEnumerator(state);
}
