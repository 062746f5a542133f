using SoldeVik.TelroDor.Tools.SquareOffPolygons;
using SoldeVik.TelroDor.UI.Common.Commands;

namespace SoldeVik.TelroDor.UI.Tools.SquareOffPolygons
{
    /// <summary>
    /// Button implementation to show the custom tool in the top ribbon.
    /// </summary>
    public class SquareOffPolygonsItem : ToolItem<SquareOffPolygonsTool>
    {
    }
}
