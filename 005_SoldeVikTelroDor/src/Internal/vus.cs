using SoldeVik.TelroDor.UI.Properties;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The warning for an output file that will be overwritten (looked up by its resource name in the part's UI resources).
/// </summary>
internal static class vus
{
    public static string drpm() => Resources.ResourceManager.GetString("ValidationOutputOverwritten", Resources.Culture);
}
