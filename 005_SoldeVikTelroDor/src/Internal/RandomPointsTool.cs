/*
 * Generates random points inside a configured extent and writes each accepted point as a new row
 * of a feature class. ValidateParameters runs the base checks and then checks the extent, point
 * count and minimum distance. ProcessFeatureClass builds candidates either uniformly
 * (SampleUniform) or cell by cell. A candidate is kept only if SpatialFilter.Matches and the
 * PointSampler2 CanAdd check both pass. Sampling stops when the requested count is reached or the
 * attempt budget runs out, and the kept points are then written through one reused RowBuffer.
 */
using System;
using System.Collections.Generic;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal
{
  internal sealed class RandomPointsTool : RandomSamplingToolBase
  {
    public RandomPointsTool(RandomSamplingSettings settings) : base(settings)
    {
    }

    /// <summary>
    /// Rejects a null or empty extent, a point count of zero or less, and a negative minimum
    /// distance.
    /// </summary>
    public override void ValidateParameters()
    {
      base.ValidateParameters();

      Envelope extent = toolParameters.Extent;
      if (extent == null)
        throw new ArgumentNullException(StringResourceDecoder.Decrypt("", 63295));

      if (toolParameters.Extent.IsEmpty)
        throw new ArgumentOutOfRangeException(StringResourceDecoder.Decrypt("", 63295), StringResourceDecoder.Decrypt("", 63264));

      if (toolParameters.PointCount <= 0d)
        throw new ArgumentOutOfRangeException(StringResourceDecoder.Decrypt("", 61075), StringResourceDecoder.Decrypt("", 62307));

      if (toolParameters.MinDistance < 0d)
        throw new ArgumentOutOfRangeException(StringResourceDecoder.Decrypt("", 62840), StringResourceDecoder.Decrypt("", 57541));
    }

    protected override void ProcessFeatureClass(FeatureClass featureClass, ICancelTracker cancelTracker)
    {
      SpatialReference spatialReference = featureClass.GetDefinition().GetSpatialReference();
      // The extent is projected into the feature class's spatial reference, so sampled coordinates
      // are in the same system as the rows written later.
      Envelope extent = GeometryExtensions.ProjectTo<Envelope>(toolParameters.Extent, spatialReference);
      PointSampler2 sampler = new PointSampler2(toolParameters.DistanceMode, spatialReference);
      sampler.Initialize(extent, toolParameters.MinDistance);

      int startProgress = cancelTracker.Progress;
      int progressRange = 98 - startProgress;
      // PointCount is a double and is rounded with Math.Round's default to-even rule, so 10.5
      // becomes 10 and 11.5 becomes 12.
      int pointCount = (int)Math.Round(toolParameters.PointCount);
      List<MapPoint> points = new List<MapPoint>(pointCount);
      // The budget is three candidates per requested point: 100 points allow 300 tries. Rejected
      // candidates also use up tries, so fewer than pointCount points may be created.
      long attempts = pointCount * 3;
      int created = 0;

      if (toolParameters.SamplingMethod == SamplingMethod.Random)
      {
        created = SampleUniform(points, extent, spatialReference, sampler, attempts, pointCount, cancelTracker);
      }
      else
      {
        List<SampleCell> cells = CreateCells(extent, pointCount, toolParameters.CellSize);
        int[] hits = new int[cells.Count];
        while (attempts-- > 0L && created < pointCount)
        {
          cancelTracker.ThrowIfCancelled();
          // A negative index means SelectCell found no usable cell. The grid is then rebuilt for
          // only the points still missing (pointCount - created).
          int index = SelectCell(hits);
          if (index < 0)
          {
            cells = CreateCells(extent, pointCount - created, toolParameters.CellSize);
            hits = new int[cells.Count];
            index = SelectCell(hits);
          }

          MapPoint point = CreatePointInCell(cells[index], extent, spatialReference);
          // The hit count goes up whether or not the point is later accepted.
          hits[index]++;
          if (SpatialFilter.Matches(point) && sampler.CanAdd(point))
          {
            sampler.Add(point);
            created++;
            points.Add(point);
            // With start 0 the range is 98 and half of it is 49. At created 9 of 10, progress is
            // 10 * 49 / 10 = 49.
            cancelTracker.Progress = startProgress + (created + 1) * (progressRange / 2) / pointCount;
          }
        }
      }

      startProgress = cancelTracker.Progress;
      string shapeField = featureClass.GetDefinition().GetShapeField();
      using (RowBuffer rowBuffer = featureClass.CreateRowBuffer())
      {
        foreach (MapPoint point in points)
        {
          cancelTracker.ThrowIfCancelled();
          // Each point is rebuilt from its X and Y in the feature class's spatial reference and
          // stored in the shape field of the shared buffer before CreateRow.
          rowBuffer[shapeField] = MapPointBuilderEx.CreateMapPoint(point.X, point.Y, spatialReference);
          featureClass.CreateRow(rowBuffer);
          cancelTracker.Progress = startProgress + (created + 1) * (progressRange / 2) / pointCount;
        }
      }
    }

    /// <summary>
    /// Appends accepted points to the caller's list and returns how many it accepted. It follows
    /// the same attempt, filter and progress rules as the cell path.
    /// </summary>
    private int SampleUniform(List<MapPoint> points, Envelope extent, SpatialReference spatialReference, PointSampler2 sampler, long attempts, int pointCount, ICancelTracker cancelTracker)
    {
      int startProgress = cancelTracker.Progress;
      int progressRange = 98 - startProgress;
      int created = 0;
      double xMin = extent.XMin;
      double xMax = extent.XMax;
      double yMin = extent.YMin;
      double yMax = extent.YMax;

      while (attempts-- > 0L && created < pointCount)
      {
        cancelTracker.ThrowIfCancelled();
        // The random factor scales the extent width: with xMin 0, xMax 100 and a draw of 0.25, x
        // is 25.
        double x = xMin + RandomGenerator.NextDouble() * (xMax - xMin);
        double y = yMin + RandomGenerator.NextDouble() * (yMax - yMin);
        MapPoint point = MapPointBuilderEx.CreateMapPoint(x, y, spatialReference);
        if (!SpatialFilter.Matches(point) || !sampler.CanAdd(point))
          continue;

        sampler.Add(point);
        created++;
        points.Add(point);
        cancelTracker.Progress = startProgress + (created + 1) * (progressRange / 2) / pointCount;
      }

      return created;
    }
  }
}
