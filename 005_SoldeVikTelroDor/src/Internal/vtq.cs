using SoldeVik.TelroDor.UI.Properties;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The message for a raster dataset that cannot be opened (looked up by its resource name in the part's UI resources).
/// </summary>
internal static class vtq
{
    public static string drni() => Resources.ResourceManager.GetString("ValidationRasterNotFound", Resources.Culture);
}
