using SoldeVik.TelroDor.UI.Properties;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The message for a source without an object id field (looked up by its resource name in the part's UI resources).
/// </summary>
internal static class vvy
{
    public static string drry() => Resources.ResourceManager.GetString("ValidationOidFieldNotFound", Resources.Culture);
}
