/*
 * Ties the zonal statistics UI tool to the shared tool item base for the ribbon.
 */
using SoldeVik.TelroDor.Tools.ExtractRasterZonalStatistics;
using SoldeVik.TelroDor.UI.Common.Commands;

namespace SoldeVik.TelroDor.UI.Tools.ExtractRasterZonalStatistics;

public class ExtractRasterZonalStatisticsItem : ToolItem<ExtractRasterZonalStatisticsUITool>
{
}
