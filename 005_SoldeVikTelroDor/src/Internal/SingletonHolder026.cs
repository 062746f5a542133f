using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The output table of an intersection points task.
/// </summary>
internal static class SingletonHolder026
{
    public static Table GetFeatureClass(FeatureClassTask task) => task.Table;
}
