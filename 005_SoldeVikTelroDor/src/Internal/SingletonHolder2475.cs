using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Records a usage statistic of a tool.
/// </summary>
internal static class SingletonHolder2475
{
    public static void SetStatistic(string componentName, StatisticsPropertyType propertyType, object value) =>
        StatisticsManager.SetValue(componentName, propertyType, value);

    public static void Record(string componentName, StatisticsPropertyType propertyType, object value) =>
        StatisticsManager.SetValue(componentName, propertyType, value);
}
