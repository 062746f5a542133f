using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Records a tool's value and its default in the statistics.
/// </summary>
internal static class SingletonHolder23712
{
    public static void AddStatistic(string toolName, double value, double defaultValue, StatisticsPropertyType property) => ParameterStatistics.SetValuePosition(toolName, value, defaultValue, property);
}
