namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0752
    {
        public static LicenseInfo rvd(IRecord store, string activationKey, string licenseKey, string versionId, string version, int timeout) => store.Activate(activationKey, licenseKey, versionId, version, timeout);
    }
}
