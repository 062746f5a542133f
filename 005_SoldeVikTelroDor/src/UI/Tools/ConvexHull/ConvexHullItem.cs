using SoldeVik.TelroDor.Tools.ConvexHull;
using SoldeVik.TelroDor.UI.Common.Commands;

namespace SoldeVik.TelroDor.UI.Tools.ConvexHull
{
    /// <summary>
    /// Button implementation to create a convex hull
    /// </summary>
    public class ConvexHullItem : ToolItem<ConvexHullTool>
    {
    }
}
