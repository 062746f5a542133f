using SoldeVik.TelroDor.UI.Properties;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The message for an output file without a folder (looked up by its resource name in the part's UI resources).
/// </summary>
internal static class vuj
{
    public static string drou() => Resources.ResourceManager.GetString("ValidationOutputFolderMissing", Resources.Culture);
}
