namespace SoldeVik.TelroDor.Internal;

internal static class TrialReader
{
    public static bool fxb(LicenseRecord record) => record.IsPerpetual;
}
