using SoldeVik.TelroDor.UI.Properties;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The message for an output name with an extension the workspace does not take (looked up by its resource name in the part's UI resources).
/// </summary>
internal static class vud
{
    public static string droi() => Resources.ResourceManager.GetString("ValidationInvalidOutputExtension", Resources.Culture);
}
