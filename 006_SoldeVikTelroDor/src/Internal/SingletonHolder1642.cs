namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1642
    {
        public static DataRecord Invoke(string licenseKey, EntityCollection entities, string version, int timeout) => ActivationHelper.CreateLicenseForVersion(licenseKey, entities, version, timeout);
    }
}
