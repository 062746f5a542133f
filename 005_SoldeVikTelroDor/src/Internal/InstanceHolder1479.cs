using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Names the statistics property that a fields page's changes are counted under.
/// </summary>
internal static class InstanceHolder1479
{
    public static void SetStatisticsProperty(FieldsSelectorViewModel page, StatisticsPropertyType propertyType)
        => page.ChangedByStatisticsProperty = propertyType;

    public static void SetChangedBy(FieldsSelectorViewModel page, StatisticsPropertyType propertyType)
        => page.ChangedByStatisticsProperty = propertyType;
}
