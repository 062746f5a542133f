using SoldeVik.TelroDor.UI.Properties;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The message for an output name the workspace does not take (looked up by its resource name in the part's UI resources).
/// </summary>
internal static class vuh
{
    public static string droq() => Resources.ResourceManager.GetString("ValidationInvalidOutputName", Resources.Culture);
}
