using SoldeVik.TelroDor.UI.Properties;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The message for a file that does not exist (looked up by its resource name in the part's UI resources).
/// </summary>
internal static class vto
{
    public static string drne() => Resources.ResourceManager.GetString("ValidationFileNotFound", Resources.Culture);
}
