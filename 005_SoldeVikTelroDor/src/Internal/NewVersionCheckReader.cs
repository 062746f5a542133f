namespace SoldeVik.TelroDor.Internal;

internal static class NewVersionCheckReader
{
    public static bool Read(UpdateNotificationConfig config) => config.CheckNewVersionEnabled;
}
