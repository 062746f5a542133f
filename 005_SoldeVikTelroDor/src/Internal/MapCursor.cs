using ArcGIS.Desktop.Framework;

namespace SoldeVik.TelroDor.Internal
{
    // A short message shown by the host over the map (TelroDorModule.CheckUpdateInfo: the release notes' title).
    internal static class MapCursor
    {
        public static void MessageCursor(string message) => FrameworkApplication.AddNotification(new Notification { Title = message });
    }
}
