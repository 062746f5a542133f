using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Records how many rows an input parameter hands on, all or the selected ones (a tool's usage statistics).
/// </summary>
internal static class SelfHolder0313
{
    public static void ApplySelection(SourceItemList parameter, string componentName, bool useSelection) =>
        ParameterStatistics.SetInputRowsCount(parameter, componentName, useSelection);
}
