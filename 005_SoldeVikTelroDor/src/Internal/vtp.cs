using SoldeVik.TelroDor.UI.Properties;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The message for a workspace that cannot be opened (looked up by its resource name in the part's UI resources).
/// </summary>
internal static class vtp
{
    public static string drng() => Resources.ResourceManager.GetString("ValidationWorkspaceNotFound", Resources.Culture);
}
