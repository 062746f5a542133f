namespace SoldeVik.TelroDor.Internal;

internal static class SessionLogger
{
    public static void eqa(string message, string sessionName, string path, bool force) => SessionRegistry.LogSession(message, sessionName, path, force);
}
