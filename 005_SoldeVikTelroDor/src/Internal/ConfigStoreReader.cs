namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads the language settings of the settings hub.
/// </summary>
internal static class ConfigStoreReader
{
    public static ICultureInfoProvider GetStore(ServiceHub hub) => hub.Registry;
}
