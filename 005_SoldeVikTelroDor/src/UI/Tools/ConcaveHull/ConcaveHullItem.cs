using SoldeVik.TelroDor.Tools.ConcaveHull;
using SoldeVik.TelroDor.UI.Common.Commands;

namespace SoldeVik.TelroDor.UI.Tools.ConcaveHull
{
    /// <summary>Tool for ArcGIS Extension to create a concave hull</summary>
    public class ConcaveHullItem : ToolItem<ConcaveHullTool>
    {
    }
}
