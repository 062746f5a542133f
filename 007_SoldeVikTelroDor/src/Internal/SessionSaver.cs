namespace SoldeVik.TelroDor.Internal;

internal static class SessionSaver
{
    public static bool erm(string sessionName, ResourceSession session, string category, string label, string identifier, string path, bool force) => SessionRegistry.TrySaveSession(sessionName, session, category, label, identifier, path, force);
}
