namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads the update notification settings of the settings hub.
/// </summary>
internal static class UpdateSettingsStoreProvider
{
    public static UpdateNotificationConfig GetStore(ServiceHub hub) => hub.Monitor;
}
