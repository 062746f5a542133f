using SoldeVik.TelroDor.UI.Properties;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The message for a field that must exist and does not (looked up by its resource name in the part's UI resources).
/// </summary>
internal static class vvi
{
    public static string drqs() => Resources.ResourceManager.GetString("ValidationFieldNotFound", Resources.Culture);
}
