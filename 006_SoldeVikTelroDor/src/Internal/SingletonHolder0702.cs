namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0702
    {
        public static LicenseInfo2[] rut(IRecord store, string key, string version, int timeout) => store.ListKeys(key, version, timeout);
    }
}
