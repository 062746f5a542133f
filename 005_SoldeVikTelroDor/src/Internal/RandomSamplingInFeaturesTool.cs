using System;
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Tools.RandomSamplingPoints;

namespace SoldeVik.TelroDor.Internal
{
  /// <summary>
  /// Random sampling points in reference features: a random share of a point layer's points; points inside polygons (the part's point
  /// generators) and along polylines, a number per feature (a constant or a field's value) or a total spread by the features' areas or lengths.
  /// </summary>
  internal sealed class RandomSamplingInFeaturesTool : RandomSamplingToolBase
  {
    public RandomSamplingInFeaturesTool(RandomSamplingSettings settings)
      : base(settings)
    {
    }

    protected override void ProcessFeatureClass(FeatureClass featureClass, ICancelTracker cancelTracker)
    {
      FeatureSource source = toolParameters.FeatureClass;
      var sampler = new PointSampler(source, toolParameters.UseSelectedReferenceFeatures);
      var written = new List<MapPoint>();
      long count = (long)toolParameters.PointCount;
      GeometryType shapeType = source.GetGeometryType();
      if (shapeType == GeometryType.Point || shapeType == GeometryType.Multipoint)
      {
        if (toolParameters.NumberUnits == PointNumberUnits.Percentage)
          count = (long)Math.Round(sampler.Count * toolParameters.PointCount / 100d);
        List<MapPoint> points = ReadPoints(sampler).OrderBy(point => RandomSource.Next()).ToList();
        WritePoints(featureClass, points, GetMinDistance(toolParameters.MinDistance, source.SpatialReference), count, written, cancelTracker);
        return;
      }

      IReadOnlyDictionary<long, int> totals = toolParameters.NumberUnits == PointNumberUnits.Total ? sampler.GetWeightedCounts(null, (int)count) : null;
      using (RowCursor cursor = sampler.Search(null))
      {
        while (cursor.MoveNext())
        {
          ThrowIfCancelled(cancelTracker);
          using (Feature feature = (Feature)cursor.Current)
          {
            Geometry shape = feature.GetShape();
            if (shape == null || shape.IsEmpty)
              continue;
            long number = totals == null ? GetNumber(feature, toolParameters.PointsNumberField, toolParameters.PointCount)
              : totals.TryGetValue(feature.GetObjectID(), out int share) ? share : 0;
            if (number <= 0)
              continue;
            double minDistance = GetMinDistance(GetValue(feature, toolParameters.MinDistanceField, toolParameters.MinDistance), shape.SpatialReference);
            if (shape is Polygon polygon)
              SampleArea(featureClass, polygon.Extent, polygon, number, minDistance, written, cancelTracker);
            else if (shape is Polyline polyline)
              WritePoints(featureClass, AlongLine(polyline, number), minDistance, number, written, cancelTracker);
          }
        }
      }
    }

    // The value of the feature's field, rounded to a number of points (no field or no value: the constant).
    private static long GetNumber(Feature feature, string fieldName, double constant) => (long)Math.Round(GetValue(feature, fieldName, constant));

    // The value of the feature's field (no field or no value: the constant).
    private static double GetValue(Feature feature, string fieldName, double constant)
    {
      int index = string.IsNullOrEmpty(fieldName) ? -1 : feature.FindField(fieldName);
      object value = index < 0 ? null : feature[index];
      return value == null || value is DBNull ? constant : Convert.ToDouble(value);
    }

    // The points of the point features (each point of a multipoint).
    private static IEnumerable<MapPoint> ReadPoints(PointSampler sampler)
    {
      using (RowCursor cursor = sampler.Search(null))
      {
        while (cursor.MoveNext())
        {
          using (Feature feature = (Feature)cursor.Current)
          {
            Geometry shape = feature.GetShape();
            if (shape is MapPoint point && !point.IsEmpty)
              yield return point;
            else if (shape is Multipoint multipoint)
              foreach (MapPoint part in multipoint.Points)
                yield return part;
          }
        }
      }
    }

    // Points along the line: at random ratios (pseudo-random), or one in each of number equal stretches, shifted by the randomization level (quasi-random).
    private IEnumerable<MapPoint> AlongLine(Polyline polyline, long number)
    {
      double level = toolParameters.RandomizationLevel / 100d;
      for (long i = 0; i < number * MaxSampleAttempts; i++)
      {
        double ratio = toolParameters.Randomization == RandomizationType.QUASI_RANDOM
          ? (i % number + 0.5 + (RandomSource.NextDouble() - 0.5) * level) / number
          : RandomSource.NextDouble();
        yield return GeometryEngine.Instance.QueryPoint(polyline, SegmentExtensionType.NoExtension, ratio, AsRatioOrLength.AsRatio);
      }
    }
  }
}
