using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Commits a component's statistics properties at the end of its job.
/// </summary>
internal static class SingletonHolder2265
{
    public static void RecordEnd(string componentName, bool cloneCurrentForNew, params StatisticsPropertyType[] excludedPropertiesFromClone) =>
        StatisticsManager.CommitProperties(componentName, cloneCurrentForNew, excludedPropertiesFromClone);
}
