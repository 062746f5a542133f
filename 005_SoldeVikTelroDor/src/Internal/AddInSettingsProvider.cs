namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Hands out the add-in's settings hub.
/// </summary>
internal static class AddInSettingsProvider
{
    public static ServiceHub GetSettings() => ServiceHub.Instance;
}
