using SoldeVik.TelroDor.UI.Properties;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The warning for a name given more than once (looked up by its resource name in the part's UI resources).
/// </summary>
internal static class vvp
{
    public static string drrg() => Resources.ResourceManager.GetString("ValidationDuplicateName", Resources.Culture);
}
