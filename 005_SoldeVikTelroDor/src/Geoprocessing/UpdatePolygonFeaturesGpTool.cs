/*
 * Binds the geoprocessing base class to one polygon-feature update tool, which the base reaches
 * through the overridden Tool property.
 */
using System.Collections.Concurrent;
using System.Windows;
using System.Windows.Controls;

using ArcGIS.Desktop.Framework;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Geoprocessing;

namespace SoldeVik.TelroDor.Geoprocessing
{
  public sealed class UpdatePolygonFeaturesGpTool : BaseGpTool
  {
    /// <summary>
    /// Static readonly: created once for the type and shared by every instance.
    /// </summary>
    private static readonly Tools.UpdatePolygonFeatures.UpdatePolygonFeaturesTool _tool = new Tools.UpdatePolygonFeatures.UpdatePolygonFeaturesTool();
    protected override Tools.ToolBase Tool => _tool;
  }
}
