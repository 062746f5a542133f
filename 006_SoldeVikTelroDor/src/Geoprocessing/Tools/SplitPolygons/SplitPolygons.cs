/*
 * Splits a polygon given as JSON into one polygon for each outer ring, each with the holes it
 * contains. It then cuts every such polygon with a polyline, or with a polygon's boundary, and
 * returns the pieces as JSON polygons. Pieces to cut are popped from one stack and the results
 * pushed onto another, which then takes its place. A piece that fails to cut, or that yields no
 * non-empty result, is kept whole, so no area is lost. With a null or empty cutter, the outer-ring
 * polygons are returned uncut.
 */
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Geoprocessing.Tools.SplitPolygons
{
  public static class SplitPolygons
  {
    public static string[] Intersect(string jsonInput, string jsonCutter)
    {
      Geometry input = GeometryEngine.Instance.ImportFromJSON(JsonImportFlags.JsonImportDefaults, jsonInput);
      // A null cutter is allowed and means no cutting.
      Geometry cutter = jsonCutter != null ? GeometryEngine.Instance.ImportFromJSON(JsonImportFlags.JsonImportDefaults, jsonCutter) : null;
      Stack<Geometry> result = SplitPolygons.ToBuffers(input);
      Stack<Geometry> source = new Stack<Geometry>();
      if (cutter != null && !cutter.IsEmpty)
      {
        Polyline cutLine = cutter as Polyline;
        if (cutLine == null && cutter is Polygon cutPolygon)
          cutLine = GeometryEngine.Instance.Boundary(cutPolygon) as Polyline;
        if (cutLine != null)
        {
          cutLine = GeometryCloner.Clone<Polyline>(cutLine, true);
          while (result.Count != 0)
          {
            Geometry source1 = GeometryCloner.Clone<Geometry>(result.Pop(), true);
            IEnumerable<Geometry> restSegments;
            try
            {
              // Polygons are multipart geometries, so the cast succeeds for the pieces ToBuffers
              // produces.
              restSegments = GeometryEngine.Instance.Cut(source1 as Multipart, cutLine);
            }
            catch
            {
              source.Push(source1);
              continue;
            }
            // The flag stays true when Cut returns null or only empty pieces; the uncut piece is
            // then kept instead of being dropped.
            bool flag = true;
            if (restSegments != null)
            {
              foreach (Geometry geometry in restSegments)
              {
                if (!geometry.IsEmpty)
                {
                  flag = false;
                  source.Push(geometry);
                }
              }
            }
            if (flag)
              source.Push(source1);
          }
          // The cut pieces replace the uncut ones; the returned order follows the order in which
          // the stack is enumerated.
          result = source;
        }
      }
      return result.Select<Geometry, string>((Func<Geometry, string>) (b => GeometryEngine.Instance.ExportToJSON(JsonExportFlags.JsonExportDefaults, PolygonBuilderEx.CreatePolygon((Polygon) b, b.SpatialReference)))).ToArray<string>();
    }

    private static Stack<Geometry> ToBuffers(Geometry input)
    {
      Stack<Geometry> geometryStack = new Stack<Geometry>();
      // Input that isn't a polygon gives null here.
      if (!(input is Polygon obj))
        return (Stack<Geometry>) null;
      Polygon b = GeometryCloner.Clone<Polygon>(obj, true);
      foreach (Polygon polygon in b.SplitIntoPolygons())
        geometryStack.Push((Geometry) polygon);
      return geometryStack;
    }

    /// <summary>
    /// Splits a multi-ring polygon into polygons that each have one outer ring plus the holes lying
    /// inside it.
    /// </summary>
    private static IEnumerable<Polygon> SplitIntoPolygons(this Polygon b)
    {
      if (b == null)
        throw new InvalidOperationException(StringDecoder.Decode("", 59737));
      PolygonBuilderEx ringBuilder = new PolygonBuilderEx((SpatialReference) null);
      ringBuilder.SpatialReference = b.SpatialReference;
      ringBuilder.HasZ = b.HasZ;
      ringBuilder.HasM = b.HasM;
      // Each part becomes a single-ring polygon. ToList builds them all before the loop below
      // reuses ringBuilder, so they stay as built.
      List<Polygon> list = b.Parts.Select<ReadOnlySegmentCollection, Polygon>(group =>
      {
        ringBuilder.SetEmpty();
        ringBuilder.AddPart(group);
        return ringBuilder.ToGeometry();
      }).ToList<Polygon>();
      // The sign of the area tells rings apart: positive for outer rings, negative for holes.
      // Zero-area rings fall into neither list and are dropped. Example: outer rings A and B, with
      // hole h inside A, give two polygons, A with h and B alone.
      List<Polygon> outerRings = list.Where<Polygon>(ring => ring.Area > 0.0).ToList<Polygon>();
      List<Polygon> innerRings = list.Where<Polygon>(ring => ring.Area < 0.0).ToList<Polygon>();
      foreach (Polygon outerRing in outerRings)
      {
        ringBuilder.SetEmpty();
        ringBuilder.AddParts(outerRing.Parts);
        // Each hole is reversed to outer-ring orientation so that the containment test sees it as
        // an area. A hole inside several outer rings is added to each of them.
        foreach (Polygon innerRing in innerRings.Where<Polygon>(g => GeometryEngine.Instance.Contains(outerRing, GeometryEngine.Instance.ReverseOrientation(g))))
          ringBuilder.AddParts(innerRing.Parts);
        yield return ringBuilder.ToGeometry();
      }
    }
  }
}
