namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder022
    {
        public static ErrorCode tgo(LicenseChecker2 checker) => DateRules.GetDateStatus(checker);
    }
}
