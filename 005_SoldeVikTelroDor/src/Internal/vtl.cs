using SoldeVik.TelroDor.UI.Properties;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The message for a dataset that cannot be opened (looked up by its resource name in the part's UI resources).
/// </summary>
internal static class vtl
{
    public static string drmy() => Resources.ResourceManager.GetString("ValidationDatasetNotFound", Resources.Culture);
}
