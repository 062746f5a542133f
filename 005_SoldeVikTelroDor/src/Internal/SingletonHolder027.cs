using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Makes the writer of the intersection points into a feature class.
/// </summary>
internal static class SingletonHolder027
{
    public static FeatureClassPointWriter CreateWriter(FeatureClassTaskOptions options, FeatureClass featureClass) => new FeatureClassPointWriter(options, featureClass);
}
