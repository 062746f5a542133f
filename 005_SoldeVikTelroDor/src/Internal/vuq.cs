using SoldeVik.TelroDor.UI.Properties;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The message for an output folder that does not exist (looked up by its resource name in the part's UI resources).
/// </summary>
internal static class vuq
{
    public static string drpi() => Resources.ResourceManager.GetString("ValidationFolderNotFound", Resources.Culture);
}
