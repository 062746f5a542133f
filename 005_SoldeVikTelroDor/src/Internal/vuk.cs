using SoldeVik.TelroDor.UI.Properties;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The message for an output file without a name (looked up by its resource name in the part's UI resources).
/// </summary>
internal static class vuk
{
    public static string drow() => Resources.ResourceManager.GetString("ValidationOutputFileNameMissing", Resources.Culture);
}
