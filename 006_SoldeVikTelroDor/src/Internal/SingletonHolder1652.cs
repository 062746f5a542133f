namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1652
    {
        public static DataRecord Invoke(string licenseKey, EntityCollection entities) => ActivationHelper.CreateTrialLicense(licenseKey, entities);
    }
}
