/*
 * Exposes GridFromPointsTool as a tool item, with every behaviour inherited from the generic
 * ToolItem base.
 */
using SoldeVik.TelroDor.Tools.GridFromPoints;
using SoldeVik.TelroDor.UI.Common.Commands;

namespace SoldeVik.TelroDor.UI.Tools.CreateGridFromPoints;

public class GridFromPointsItem : ToolItem<GridFromPointsTool>
{
}
