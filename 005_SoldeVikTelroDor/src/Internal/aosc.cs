namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Creates the store that loads and saves the settings hub's configuration items.
/// </summary>
internal static class aosc
{
    public static IReportRegistry fdjw() => new RegistrySettingsStore();
}
