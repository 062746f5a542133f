namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder5232
    {
        public static DataRecord tea(LicenseChecker2 checker) => checker.CurrentLicense;
    }
}
