using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Names the statistics property that a data source page's changes are counted under.
/// </summary>
internal static class InstanceHolder0989
{
    public static void SetStatisticsProperty(DataSourceSelectorViewModelEx page, StatisticsPropertyType propertyType)
        => page.ChangedByStatisticsProperty = propertyType;

    public static void SetChangedBy(DataSourceSelectorViewModelEx page, StatisticsPropertyType propertyType)
        => page.ChangedByStatisticsProperty = propertyType;
}
