using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The definition of a feature class.
/// </summary>
internal static class InstanceHolder04613
{
    public static FeatureClassDefinition dszu(FeatureClass featureClass) => featureClass.GetDefinition();
}
