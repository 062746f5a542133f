namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0782
    {
        public static DataRecord rvj(EntityCollection entities, byte[] keyBytes) => new DataRecord(CacheStore.Cache.ReadRecord(keyBytes), entities, ReadMode.Default);
    }
}
