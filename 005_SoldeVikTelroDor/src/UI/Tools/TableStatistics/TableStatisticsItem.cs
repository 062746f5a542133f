using SoldeVik.TelroDor.Tools.TableStatistics;
using SoldeVik.TelroDor.UI.Common.Commands;

namespace SoldeVik.TelroDor.UI.Tools.TableStatistics
{
    /// <summary>
    /// Button implementation to show the table statistis tool in the top ribbon.
    /// </summary>
    public class TableStatisticsItem : ToolItem<TableStatisticsTool>
    {
    }
}
