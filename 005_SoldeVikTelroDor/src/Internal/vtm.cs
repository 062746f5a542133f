using SoldeVik.TelroDor.UI.Properties;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The note for a dataset of a mobile geodatabase (looked up by its resource name in the part's UI resources).
/// </summary>
internal static class vtm
{
    public static string drna() => Resources.ResourceManager.GetString("ValidationMobileGeodatabase", Resources.Culture);
}
