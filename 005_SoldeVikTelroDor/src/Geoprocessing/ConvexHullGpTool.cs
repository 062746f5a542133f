/*
 * Binds the geoprocessing base class to one convex hull tool, which the base reaches through the
 * overridden Tool property.
 */
using System;
using System.Linq;
using System.Windows;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Geoprocessing;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.ConvexHull;


namespace SoldeVik.TelroDor.Geoprocessing
{
  public sealed class ConvexHullGpTool : BaseGpTool
  {
    /// <summary>
    /// Static, so every instance of this class shares one tool object.
    /// </summary>
    private static ConvexHullTool _tool = new ConvexHullTool();
    protected override Tools.ToolBase Tool => _tool;
  }
}
