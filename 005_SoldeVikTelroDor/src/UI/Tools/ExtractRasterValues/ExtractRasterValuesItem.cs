/*
 * Ties the raster statistics tool to the shared tool item base.
 */
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.Common.Commands;

namespace SoldeVik.TelroDor.UI.Tools.ExtractRasterValues;

public class ExtractRasterValuesItem : ToolItem<RasterStatisticsTool>
{
}
