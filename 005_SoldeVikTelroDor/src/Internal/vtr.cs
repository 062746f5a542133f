using SoldeVik.TelroDor.UI.Properties;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The message for a file of a type the parameter does not take (looked up by its resource name in the part's UI resources).
/// </summary>
internal static class vtr
{
    public static string drnk() => Resources.ResourceManager.GetString("ValidationInvalidFileType", Resources.Culture);
}
