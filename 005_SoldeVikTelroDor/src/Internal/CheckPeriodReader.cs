namespace SoldeVik.TelroDor.Internal;

internal static class CheckPeriodReader
{
    public static int Read(UpdateNotificationConfig config) => config.Period;
}
