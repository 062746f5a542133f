using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The statistics property a control reports.
/// </summary>
internal static class InstanceHolder3528
{
    public static StatisticsPropertyType GetProperty(StatEventArgs e) => e.PropertyType;
}
