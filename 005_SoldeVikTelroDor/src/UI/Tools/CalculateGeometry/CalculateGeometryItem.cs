using SoldeVik.TelroDor.Tools.CalculateGeometry;
using SoldeVik.TelroDor.UI.Common.Commands;

namespace SoldeVik.TelroDor.UI.Tools.CalculateGeometry
{
    /// <summary>Tool for ArcGIS Extension to calculate the geometry properties of features</summary>
    public class CalculateGeometryItem : ToolItem<CalculateGeometryTool>
    {
    }
}
