namespace SoldeVik.TelroDor.Internal;

internal static class ErrorReporter
{
    public static void eew(string message) => LogRouter.Log(message);
}
