using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Counts a use of a component's statistics property (a click, a command) at the start of its job.
/// </summary>
internal static class SingletonHolder2255
{
    public static void RecordStart(string componentName, StatisticsPropertyType propertyType) => StatisticsManager.IncreaseValue(componentName, propertyType);
}
