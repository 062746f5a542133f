namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder019
    {
        public static bool tgi(ErrorCode code) => LicenseChecker2.QueryStatus(code);
    }
}
