using SoldeVik.TelroDor.UI.Properties;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The message for an output path too long for the file system (looked up by its resource name in the part's UI resources).
/// </summary>
internal static class vup
{
    public static string drpg() => Resources.ResourceManager.GetString("ValidationOutputPathTooLong", Resources.Culture);
}
