/*
 * Disperses points that lie close together. Each non-empty point feature the query returns is read
 * and bucketed into a square grid. Points within the search radius of one another are then merged
 * into groups by checking each point's 3x3 block of cells. Groups with a single member are reset
 * to sequence 0 and left in place, and each remaining group is passed to the layout chosen by the
 * pattern setting, which rewrites the PointKey coordinates. A second cursor over the same query
 * then writes one new row per point, with the moved or the original geometry, copied attributes
 * and optional OID, X and Y fields, plus an optional link line from the old position to the new
 * one.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;

using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Logging;
using SoldeVik.TelroDor.Properties;

namespace SoldeVik.TelroDor.Internal
{
  /// <summary>
  /// Runs the grid-and-merge dispersal using the settings, field indexes and progress counters held
  /// by the base class.
  /// </summary>
  internal sealed class DispersePointsRunner : DispersePointsToolBase
  {
    /// <summary>
    /// selectedIDs is passed to the base as the list of field indexes whose values are copied onto
    /// each written row.
    /// </summary>
    public DispersePointsRunner (DispersePointsSettings config, List<int> selectedIDs) : base(config, selectedIDs) { }

    public override void Execute (
      ICancelTracker cancelTracker,
      IToolMessages toolMessages = null)
    {
      long rowCount = 0;

      // First use a grid based approximate neighbour algorithm to help group points into merge chunks
      FeatureSource inputSource = Source.FeatureSource;
      IReadOnlyDictionary<DispersePointsParameter, string> localParamFields = Source.Parameters;

      bool keepLinks = Source.CreateOutput;
      double searchRadius = Source.Layer.Value;
      // Distances are compared squared, so no square root is taken for each pair.
      double searchRadius2 = searchRadius * searchRadius;
      double randomness = Source.MinimumSpacing;
      DispersePointsPattern pattern = Source.Pattern;
      int i = 0;

      // These are read once so every rebuilt point can carry the input's Z and M values.
      bool _modifyM = inputSource.HasMeasures();
      bool _modifyZ = inputSource.GetHasZ();

      cancelTracker?.ThrowIfCancellationRequested();

      List<PointKey> points = [];
      // Grid cell size: the next power of 2 above the search radius
      int size = 0;
      // Finds the smallest size of at least 1 with 2^size >= searchRadius; for a radius of 100 the
      // loop stops at size 7, giving 128-unit cells. Because a cell is never narrower than the
      // radius, any point within range lies in its own cell or one of the eight cells around it.
      do
      {
        size++;
      }
      while (1 << size < searchRadius);

      Dictionary<GridCell, List<PointKey>> grid = [];
      FeatureQuery query = new FeatureQuery();
      query.Source = Source.FeatureSource;
      query.UseSelection = Source.UseSelection;
      cancelTracker.SetMessage(string.Format(Resources.DispersePoints_ReadingPoints));
      using (RowCursor rowCursor = CursorFactory.Open(query, cancelTracker, out FeatureCount))
      {
        using (IEnumerator<Feature> feats = rowCursor.AsFeatures().GetEnumerator())
        {
          while (feats.MoveNext())
          {
            using (Feature feature = feats.Current)
            {
              // Ignore features with empty geometries
              if (feature.GetShape() is not MapPoint point || point.IsEmpty)
              {
                continue;
              }
              double x = point.X;
              double y = point.Y;

              // The int cast followed by an arithmetic shift divides by 2^size; with size 7, x =
              // 300.7 becomes 300 >> 7, which is column 2.
              GridCell g = new()
              {
                Column = (int)x >> size,
                Row = (int)y >> size
              };

              List<PointKey> p;
              if (grid.ContainsKey(g))
              {
                p = grid[g];
              }
              else
              {
                p = [];
                grid.Add(g, p);
              }

              // The same PointKey object goes into both the grid list and the flat list, so a
              // later change to its Sequence or Point is seen through either one.
              PointKey data = new()
              {
                Index = (int)feature.GetObjectID(),
                Sequence = 0,
                Point = new() { X = x, Y = y }
              };
              p.Add(data);
              points.Add(data);
            }
          }
        }
      }

      // Group ids start at 1 so that 0 can later mark a point that stays where it is.
      int id = 1;
      Dictionary<int, int> groups = [];
      points.Sort();
      cancelTracker.SetMessage(string.Format(Resources.DispersePoints_GroupingPoints));
      foreach (PointKey data in points)
      {
        // A point that has not yet been reached as anyone's neighbour opens a new group.
        if (!groups.ContainsKey(data.Index))
        {
          groups.Add(data.Index, id);
          id++;
        }

        foreach (PointKey o in FindNeighbours(grid, data, size))
        {
          double d = SquaredDistance(data.Point.X, data.Point.Y, o.Point.X, o.Point.Y);
          // The test is inclusive: points (0,0) and (3,4) with radius 5 give 25 <= 25 and are
          // grouped.
          if (d <= searchRadius2)
          {
            // Points are close
            if (!groups.ContainsKey(o.Index))
            {
              // A neighbour with no group yet simply joins the current point's group.
              groups.Add(o.Index, groups[data.Index]);
            }
            else
            {
              // Move the members of the smaller group into the larger one
              int first = groups[data.Index];
              int second = groups[o.Index];
              if (first != second)
              {
                List<int> keep = [];
                int map = 0;
                // Member counts decide which group survives, and on a tie the current point's
                // group is kept. Every key of the absorbed group is relabelled, so grouping is
                // transitive: if A is near B and B is near C, all three end with one id.
                if (groups.Count(g => g.Value == first) >= groups.Count(g => g.Value == second))
                {
                  map = first;
                  groups.Where(g => g.Value == second).ToList().ForEach(g => keep.Add(g.Key));
                }
                else
                {
                  map = second;
                  groups.Where(g => g.Value == first).ToList().ForEach(g => keep.Add(g.Key));
                }
                foreach (int key in keep)
                {
                  groups[key] = map;
                }
              }
            }
          }
        }
      }
      // aloneGroups collects each id the first time it is seen and ringGroups the second time, so
      // ringGroups ends with exactly the ids shared by two or more points.
      HashSet<int> aloneGroups = [];
      HashSet<int> ringGroups = [];
      foreach (int index in groups.Keys)
      {
        int currId = groups[index];
        if (aloneGroups.Contains(currId))
        {
          if (!ringGroups.Contains(currId))
          {
            ringGroups.Add(currId);
          }
        }
        else
        {
          aloneGroups.Add(currId);
        }
      }
      // The keys are copied with ToList because values are reassigned inside the loop.
      foreach (int index in groups.Keys.ToList())
      {
        if (!ringGroups.Contains(groups[index]))
        {
          groups[index] = 0;
        }
      }
      // Sequence now holds the final group id, or 0 for an isolated point.
      points.ForEach(data => data.Sequence = groups[data.Index]);

      // Several methods of dispersing exist...
      LayoutAlgorithm spiralPattern = pattern switch
      {
        DispersePointsPattern.EXPANDED => new RandomCircleLayout(),
        DispersePointsPattern.RANDOM => new MinDistanceLayout(),
        DispersePointsPattern.RING => new CircleLayout(),
        _ => null
      };
      foreach (int group in ringGroups)
      {
        // The layout receives only the members of one group and moves them in place by updating
        // their PointKey coordinates.
        spiralPattern.ApplyLayout(points.Where(d => d.Sequence == group), randomness, searchRadius);
      }

      // The query is reopened so features are visited again with the same empty-geometry filter as
      // the first pass; FeatureCount from the first pass sets the progress range.
      using (RowCursor rowCursor = CursorFactory.Open(query, cancelTracker, out rowCount))
      {
        cancelTracker.InitCancelTracker(0L, FeatureCount, 1L);
        cancelTracker.SetMessage(string.Format(Resources.DispersePoints_ApplyingChanges));
        using RowBuffer bufferPoints = InputClass.CreateRowBuffer();
        IReadOnlyList<Field> fields = bufferPoints.GetFields();
        RowBuffer bufferLines = null;
        int lineFC = 0, lineFCOid = 0, lineFCDispersedOid = 0;
        // The link output fields are looked up only when link lines are requested; otherwise
        // bufferLines stays null and is not touched.
        if (keepLinks)
        {
          bufferLines = OutputClass.CreateRowBuffer();
          bufferLines.GetFields();
          lineFC = OutputClass.FindField(OutputClass.GetShapeFieldName());
          lineFCOid = OutputClass.FindField(StringResourceDecoder.Decrypt("", 63729));
          lineFCDispersedOid = OutputClass.FindField(StringResourceDecoder.Decrypt("", 59615));
        }
        int bpCoord = InputClass.FindField(InputClass.GetShapeFieldName());
        using IEnumerator<Feature> feats = rowCursor.AsFeatures().GetEnumerator();
        while (feats.MoveNext())
        {
          using Feature feature = feats.Current;
          cancelTracker.ThrowIfCancellationRequested();
          if (feature.GetShape() is not MapPoint inputPoint || inputPoint.IsEmpty)
          {
            continue;
          }
          // i indexes the points list and advances only after a row has been written.
          PointKey data = points[i];
          // A Sequence above 0 means the point belongs to a group of two or more and has a new
          // position.
          bool made = data.Sequence > 0;
          try
          {
            MapPoint geometry = null;
            Polyline geomLine = null;
            if (made)
            {
              // The builder uses the input's spatial reference so the moved point and the link
              // line match the source.
              MapPointBuilderEx pb1 = new(inputPoint.SpatialReference)
              {
                X = data.Point.X,
                Y = data.Point.Y
              };
              if (_modifyZ)
              {
                pb1.HasZ = true;
                pb1.Z = inputPoint.Z;
              }
              if (_modifyM)
              {
                pb1.HasM = true;
                pb1.M = inputPoint.M;
              }

              geometry = pb1.ToGeometry();

              if (keepLinks)
              {
                List<MapPoint> pair = [
                  inputPoint,
                  geometry
                ];
                // Builds a two-vertex line from the original location to the dispersed one.
                geomLine = PolylineBuilderEx.CreatePolyline(pair, inputPoint.SpatialReference);
              }
            }
            else
            {
              // Ungrouped points are written with their original geometry.
              geometry = inputPoint;
            }

            // Update spatial field for OUTPUT points
            bufferPoints[bpCoord] = geometry;
            // Set attributes for point
            AttributeCopier.Copy(bufferPoints, CopyFieldIndexes, feature, fields);

            // Update any fields in OUTPUT points from user parameters
            if (localParamFields.ContainsKey(DispersePointsParameter.FID))
            {
              int ic = InputClass.FindField(OidFieldName);
              bufferPoints[ic] = feature.GetObjectID();
            }
            if (localParamFields.ContainsKey(DispersePointsParameter.POINT_X))
            {
              int ic = InputClass.FindField(XFieldName);
              bufferPoints[ic] = inputPoint.X;
            }
            if (localParamFields.ContainsKey(DispersePointsParameter.POINT_Y))
            {
              int ic = InputClass.FindField(YFieldName);
              bufferPoints[ic] = inputPoint.Y;
            }

            // The new row's OID is needed below to tie the link line to the written point.
            Feature location = InputClass.CreateRow(bufferPoints);

            if (keepLinks && made)
            {
              bufferLines[lineFC] = geomLine;
              bufferLines[lineFCOid] = feature.GetObjectID();
              bufferLines[lineFCDispersedOid] = location.GetObjectID();
              OutputClass.CreateRow(bufferLines);
            }

            i++;
            AdvanceProgress(cancelTracker);
            continue;
          }
          catch (Exception ex)
          {
            // A failing row is logged and skipped, and neither i nor the progress count advances
            // for it.
            Logger.Error(ex);
            continue;
          }
        }
        // bufferLines exists only when links were kept.
        if (keepLinks)
        {
          bufferLines.Dispose();
        }
      }
    }

    /// <summary>
    /// Returns the other points in the 3x3 block of cells around the given point, for the caller to
    /// test by distance.
    /// </summary>
    static private List<PointKey> FindNeighbours (Dictionary<GridCell, List<PointKey>> grid, PointKey point, int size)
    {
      List<PointKey> results = [];
      // The point's own cell always exists in the grid because every point was added to it, so it
      // is read without a check, and the point itself is excluded by Index.
      GridCell cell = new()
      {
        Column = (int)point.Point.X >> size,
        Row = (int)point.Point.Y >> size
      };

      // By itself
      results.AddRange(grid[cell].Where(p => p.Index != point.Index));

      // North
      cell.Row++;
      // cell is a local struct copy, so shifting Row and Column steps around the neighbourhood
      // without changing any dictionary key; the moves visit each of the eight surrounding cells
      // once.
      if (grid.ContainsKey(cell))
      {
        results.AddRange(grid[cell]);
      }
      // South
      cell.Row -= 2;
      if (grid.ContainsKey(cell))
      {
        results.AddRange(grid[cell]);
      }
      // South East
      cell.Column++;
      if (grid.ContainsKey(cell))
      {
        results.AddRange(grid[cell]);
      }
      // East
      cell.Row++;
      if (grid.ContainsKey(cell))
      {
        results.AddRange(grid[cell]);
      }
      // North East
      cell.Row++;
      if (grid.ContainsKey(cell))
      {
        results.AddRange(grid[cell]);
      }
      // North West
      cell.Column -= 2;
      if (grid.ContainsKey(cell))
      {
        results.AddRange(grid[cell]);
      }
      // West
      cell.Row--;
      if (grid.ContainsKey(cell))
      {
        results.AddRange(grid[cell]);
      }
      // South West
      cell.Row--;
      if (grid.ContainsKey(cell))
      {
        results.AddRange(grid[cell]);
      }

      return results;
    }

    /// <summary>
    /// Value-based key for the grid dictionary: Equals and GetHashCode together make two cells with
    /// the same Column and Row resolve to the same entry.
    /// </summary>
    internal struct GridCell
    {
      public int Column;
      public int Row;

      /*
      * Clearly define equality for this structure
      */
      public override bool Equals (object other)
      {
        GridCell cell = (GridCell)other;
        return cell.Column == Column && cell.Row == Row;
      }
      /*
      * Clearly define hashing for this structure
      */
      public override int GetHashCode ()
      {
        return HashCode.Combine(Column, Row);
      }
    }
  }
}
