namespace SoldeVik.TelroDor.Internal;

internal static class NewVersionCheckWriter
{
    public static void Write(UpdateNotificationConfig config, bool value) => config.CheckNewVersionEnabled = value;
}
