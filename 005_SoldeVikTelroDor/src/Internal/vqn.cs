using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether a feature class holds z values.
/// </summary>
internal static class vqn
{
    public static bool HasZ(FeatureClass featureClass) => featureClass.GetDefinition().HasZ();
}
