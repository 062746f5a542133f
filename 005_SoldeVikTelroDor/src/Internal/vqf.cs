using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether a feature class holds z values.
/// </summary>
internal static class vqf
{
    public static bool drgm(FeatureClassDefinition definition) => definition.HasZ();
}
