namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder283
    {
        // The time format of a date and time: local times as written, UTC ones marked Z.
        public static string uat(bool isLocal) => isLocal ? "HH:mm:ss" : "HH:mm:ss'Z'";
    }
}
