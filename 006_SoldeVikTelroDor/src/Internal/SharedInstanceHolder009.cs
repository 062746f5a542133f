namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder009
    {
        public static int tfo(DataRecord record) => LicenseChecker2.GetSeats(record);
    }
}
