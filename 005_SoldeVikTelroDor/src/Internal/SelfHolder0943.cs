using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The output feature class of a create-features run.
/// </summary>
internal static class SelfHolder0943
{
    public static FeatureClass GetFeatureClass(CreateFeaturesTask task) => task.FeatureClass;
}
