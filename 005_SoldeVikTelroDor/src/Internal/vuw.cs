using SoldeVik.TelroDor.UI.Properties;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The message for a parameter value that cannot be validated (looked up by its resource name in the part's UI resources).
/// </summary>
internal static class vuw
{
    public static string drpu() => Resources.ResourceManager.GetString("ValidationInvalidParameter", Resources.Culture);
}
