/*
 * Exposes GridFromContoursTool as a tool item, with every behaviour inherited from the generic
 * ToolItem base.
 */
using SoldeVik.TelroDor.Tools.GridFromContours;
using SoldeVik.TelroDor.UI.Common.Commands;

namespace SoldeVik.TelroDor.UI.Tools.CreateGridFromContours;

public class GridFromContoursItem : ToolItem<GridFromContoursTool>
{
}
