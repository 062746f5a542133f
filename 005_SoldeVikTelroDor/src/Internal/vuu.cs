using SoldeVik.TelroDor.UI.Properties;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The message for an output file that exists and may not be overwritten (looked up by its resource name in the part's UI resources).
/// </summary>
internal static class vuu
{
    public static string drpq() => Resources.ResourceManager.GetString("ValidationOutputExists", Resources.Culture);
}
