/*
 * Splits a multipart polyline into single-part polylines and orders them into a chain by joining
 * each part to the nearest free endpoint of another part. DividePolyline gathers every part's
 * start and end points, CreateIndex puts them in a spatial index, and QueryLaneSegments finds the
 * nearest endpoint that has not been visited yet. Parts are reversed where needed so they follow
 * on end to start, and Range2 records where the chain turned back from its start side.
 */
using ArcGIS.Core.Geometry;

using System;
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class PolylineDivider
    {
        /// <summary>
        /// Returns one polyline per input part, with the first part first; a null input is rejected
        /// by the guard.
        /// </summary>
        public static List<Polyline> DividePolyline(Polyline poly)
        {
            ArgumentGuard.NotNull(poly, nameof(poly));
            var count = poly.PartCount;

            // Endpoint slots are paired by part: 2*i is the start of part i and 2*i+1 is its end,
            // so a point index divided by 2 gives its part.
            var points = new MapPoint[2 * count];
            var polys = new Polyline[count];
            for (var i = 0; i < count; i++)
            {
                polys[i] = PolylineBuilderEx.CreatePolyline(poly.Parts[i], poly.SpatialReference);
                points[2 * i] = polys[i].Points[0];
                points[2 * i + 1] = polys[i].Points[polys[i].PointCount - 1];
            }

            var ext = poly.Extent;
            var index = CreateIndex(points, ext);
            // The first search box is sized from the average part spacing. For example, an extent
            // of 100 by 20 with 5 parts gives 4 * min(20, 4) = 16. A zero-width or zero-height
            // extent falls back to 0.04.
            var tol = 4.0 * Math.Min(ext.Width / count, ext.Height / count);
            if (tol == 0.0)
                tol = 0.04;

            var resulting = new List<Polyline>(count)
            {
                polys[0]
            };

            var measurer = new GeodesicMeasurer(poly.SpatialReference, false);
            var queriedParts = new HashSet<int>();
            var breaks = new List<Range2>();
            var fromPoint = 0;
            var part = 0;
            // Each pass adds one part, and the loop stops once all of them are placed. Here part
            // is the even slot of the newest part. Both of its endpoints are marked as visited so
            // that the search cannot return them.
            while (resulting.Count < count)
            {
                queriedParts.Add(part);
                queriedParts.Add(part + 1);

                var fromPointAlt = QueryLaneSegments(index, measurer, points, part, tol, queriedParts, out var currentDistance);
                var toPoint = QueryLaneSegments(index, measurer, points, part + 1, tol, queriedParts, out var nextDistance);

                // If the start of the newest part is nearer to another part than its end is, the
                // chain grows from the start instead.
                if (currentDistance < nextDistance)
                {
                    toPoint = fromPointAlt;
                }

                var currentPart = polys[toPoint/2];
                // An odd slot means the part was reached at its end. The part is reversed, and its
                // two stored endpoints are swapped so that the even slot holds the joined point
                // again.
                if (toPoint % 2 != 0)
                {
                    currentPart = (Polyline)GeometryEngine.Instance.ReverseOrientation(currentPart);
                    (points[toPoint], points[toPoint - 1]) = (points[toPoint - 1], points[toPoint]);
                }

                // Each earlier range has its counter raised, so at the end a range is flipped once
                // for each later switch to the start side.
                if (currentDistance < nextDistance)
                {
                    breaks.ForEach(range => range.Count++);
                    breaks.Add(new Range2 { Start = fromPoint, End = resulting.Count, Count = 1 });
                    fromPoint = resulting.Count;
                }

                // The joined part becomes the newest part, identified by its even slot.
                part = toPoint % 2 == 0 ? toPoint : toPoint - 1;

                resulting.Add(currentPart);
            }

            // Only ranges with an odd count are reversed, because two reversals cancel out. End is
            // exclusive.
            for (var i = 0; i < breaks.Count; i++)
            {
                if (breaks[i].Count % 2 != 0)
                {
                    for (int j = breaks[i].Start; j < breaks[i].End; j++)
                    {
                        resulting[j] = (Polyline)GeometryEngine.Instance.ReverseOrientation(resulting[j]);
                    }
                }
            }

            return resulting;
        }

        private static int QueryLaneSegments(SpatialIndex<SegmentItem> index, GeodesicMeasurer measurer, MapPoint[] overlappingPoints, int part, double dist, HashSet<int> queriedParts, out double distance)
        {
            var queryMeasure = measurer.ToGeodesicGeometry(overlappingPoints[part], false);
            var searchEnv = overlappingPoints[part].CreateEnvelope(dist);
            // With asRatio set to true, each pass doubles the box around its centre, even the
            // first pass. The loop goes on until at least one unvisited endpoint lies inside.
            double queryRadius = 2;
            var shortestPoint = -1;
            searchEnv = searchEnv.Normalize();

            distance = double.MaxValue;

            //Expand search area until a point that was not visited yet is found.
            List<SegmentItem> result;
            do
            {
                searchEnv = searchEnv.Expand(queryRadius, queryRadius, true);
                result = index.Query(new Envelope2(searchEnv.XMin, searchEnv.YMin, searchEnv.XMax, searchEnv.YMax));
                result.RemoveAll(item => queriedParts.Contains(item.Index));
            } while (result.Count == 0);

            // The nearest hit by geodesic distance wins. On ties the first hit is kept.
            for (int i = 0; i < result.Count; i++)
            {
                var segment = result[i];

                var segmentMeasure = measurer.ToGeodesicGeometry(overlappingPoints[segment.Index], false);
                double nextDistance = measurer.MeasurePointDistance(queryMeasure, segmentMeasure);
                if (distance > nextDistance)
                {
                    distance = nextDistance;
                    shortestPoint = segment.Index;
                }
            }

            return shortestPoint;
        }

        /// <summary>
        /// Each endpoint is stored as a zero-size envelope whose Index is its slot in points.
        /// </summary>
        private static SpatialIndex<SegmentItem> CreateIndex(MapPoint[] points, Envelope searchEnv)
        {
            var tree = new SpatialIndex<SegmentItem>(new Envelope2(searchEnv.XMin, searchEnv.YMin, searchEnv.XMax, searchEnv.YMax), 0.001);
            for (int i = 0; i < points.Length; i++)
            {
                var quadData = new SegmentItem();

                quadData.Geometry = new Envelope2(points[i].Extent.XMin, points[i].Extent.YMin, points[i].Extent.XMax, points[i].Extent.YMax);
                quadData.Index = i;

                tree.Add(quadData);
            }
            return tree;
        }

        /// <summary>
        /// Range2 is a class, so the ForEach increment changes the stored objects. A struct would
        /// only change copies.
        /// </summary>
        internal class Range2
        {
            private int start;
            private int end;
            private int count;

            public int Start
            {
                get => start;
                set => start = value;
            }

            public int End
            {
                get => end;
                set => end = value;
            }

            public int Count
            {
                get => count;
                set => count = value;
            }
        }
    }

    /// <summary>
    /// Wraps an endpoint's envelope and slot index, and exposes the envelope through
    /// ISymbolHolder.Symbol.
    /// </summary>
    internal sealed class SegmentItem : ISymbolHolder
    {
        private Envelope2 geometry;
        private int index;

        public Envelope2 Geometry
        {
            get => geometry;
            set => geometry = value;
        }

        Envelope2 ISymbolHolder.Symbol => geometry;

        public int Index
        {
            get => index;
            set => index = value;
        }
    }
}
