using System.Collections.Generic;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal
{
  /// <summary>
  /// Random sampling points in an extent: the number of points asked for, made over the extent by the part's point generators.
  /// </summary>
  internal sealed class RandomSamplingInExtentTool : RandomSamplingToolBase
  {
    public RandomSamplingInExtentTool(RandomSamplingSettings settings)
      : base(settings)
    {
    }

    protected override void ProcessFeatureClass(FeatureClass featureClass, ICancelTracker cancelTracker)
    {
      Envelope extent = toolParameters.Extent;
      double minDistance = GetMinDistance(toolParameters.MinDistance, extent.SpatialReference);
      SampleArea(featureClass, extent, null, (long)toolParameters.PointCount, minDistance, new List<MapPoint>(), cancelTracker);
    }
  }
}
