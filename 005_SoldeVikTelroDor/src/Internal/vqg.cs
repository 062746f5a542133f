using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether a feature class holds m values.
/// </summary>
internal static class vqg
{
    public static bool drgo(FeatureClassDefinition definition) => definition.HasM();
}
