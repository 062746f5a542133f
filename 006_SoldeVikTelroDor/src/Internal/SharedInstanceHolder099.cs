namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder099
    {
        public static bool tmo(LicenseChecker2 checker) => checker.IsEvaluation;
    }
}
