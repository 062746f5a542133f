using SoldeVik.TelroDor.UI.Properties;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The message for an output placed in a feature dataset (looked up by its resource name in the part's UI resources).
/// </summary>
internal static class vub
{
    public static string droe() => Resources.ResourceManager.GetString("ValidationOutputInFeatureDataset", Resources.Culture);
}
