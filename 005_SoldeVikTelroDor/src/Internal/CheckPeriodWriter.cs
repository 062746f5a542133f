namespace SoldeVik.TelroDor.Internal;

internal static class CheckPeriodWriter
{
    public static void Write(UpdateNotificationConfig config, int value) => config.Period = value;
}
