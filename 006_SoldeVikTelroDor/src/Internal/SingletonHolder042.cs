namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder042
    {
        public static FieldMapping.CachedDelegates CreateInstance() => new FieldMapping.CachedDelegates();
    }
}
