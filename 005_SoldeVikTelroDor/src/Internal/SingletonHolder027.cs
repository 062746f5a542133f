using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The writer of an intersection points task's points.
/// </summary>
internal static class SingletonHolder027
{
    public static FeatureClassPointWriter CreateWriter(FeatureClassTaskOptions options, FeatureClass targetFeatureClass) => new FeatureClassPointWriter(options, targetFeatureClass);
}
