using SoldeVik.TelroDor.Tools.GridToContours;
using SoldeVik.TelroDor.UI.Common.Commands;

namespace SoldeVik.TelroDor.UI.Tools.ConvertGridToContours
{
    /// <summary>Tool for ArcGIS Extension to convert grid to contours</summary>
    public class GridToContoursItem : ToolItem<GridToContoursTool>
    {
    }
}
