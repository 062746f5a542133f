/*
 * Splits a polyline at a series of distances by inserting a vertex at each one, then slicing the
 * flattened segment list into pieces. The first loop records one boundary index per distance,
 * bracketed by 0 and the final segment count, so each pair of consecutive boundaries defines a
 * piece. Every rebuilt piece keeps the input's Z and M awareness.
 */
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Geoprocessing.Tools.SplitPolylines {
    public static class PointLayerSplitter {
        public static string[] Process(string json, double[] distancesAlongCurve) {
            var polyline = (Polyline)GeometryEngine.Instance.ImportFromJSON(JsonImportFlags.jsonImportDefaults, json);
            // A null or empty geometry yields null, not an empty array.
            if (polyline == null || polyline.IsEmpty)
                return null;

            var hasM = polyline.HasM;
            var hasZ = polyline.HasZ;
            var attributeFlags = (hasZ ? AttributeFlags.HasZ : AttributeFlags.None) | (hasM ? AttributeFlags.HasM : AttributeFlags.None);
            var pieces = new Stack<Geometry>();
            var splitIndexes = new List<int>();
            splitIndexes.Add(0);

            for (var j = 0; j < distancesAlongCurve.Length; j++) {
                var distance = distancesAlongCurve[j];
                // Each query runs on the polyline as split by earlier iterations, so all splits
                // build up in one geometry.
                var point = GeometryEngine.Instance.QueryPoint(polyline, SegmentExtensionType.NoExtension, distance, AsRatioOrLength.AsLength);
                // The reported segment index (counted within its part) becomes the boundary between
                // this piece and the next, counted over the segments of all parts.
                polyline = (Polyline)GeometryEngine.Instance.SplitAtPoint(polyline, point, false, false, out _, out var partIndex, out var segmentIndex);
                splitIndexes.Add(segmentIndex < 0 ? segmentIndex : polyline.Parts.Take(partIndex).Sum(part => part.Count) + segmentIndex);
            }

            var segments = new List<Segment>();
            // Segments from all parts go into one list, so the boundary indexes address a single
            // sequence.
            foreach (var part in polyline.Parts) {
                foreach (var segment in part) {
                    segments.Add(segment);
                }
            }
            var segmentCount = segments.Count;
            splitIndexes.Add(segmentCount);

            var pathSegments = new List<Segment>();
            var distances = distancesAlongCurve.ToArray();
            for (var k = 0; k < splitIndexes.Count - 1; k++) {
                pathSegments.Clear();
                var start = splitIndexes[k];
                var end = splitIndexes[k + 1];
                // A boundary of -1 (the split point was already a vertex, so nothing was split)
                // makes the piece run up to the segment that starts at the split point, matching X,
                // Y and, when present, M; the next piece starts with that segment. Without such a
                // segment (the point is the line's end) the piece runs to the end.
                if (end == -1) {
                    var splitPoint = GeometryEngine.Instance.QueryPoint(polyline, SegmentExtensionType.NoExtension, distances[k], AsRatioOrLength.AsLength);
                    var boundary = segmentCount;
                    for (var l = start; l < segmentCount; l++) {
                        var segment = segments[l];
                        var startPoint = segment.StartPoint;
                        if (startPoint.X == splitPoint.X && startPoint.Y == splitPoint.Y && (!hasM || startPoint.M == splitPoint.M)) {
                            boundary = l;
                            break;
                        }
                        pathSegments.Add(segment);
                    }
                    splitIndexes[k + 1] = boundary;
                } else {
                    for (var i = start; i < end; i++) {
                        pathSegments.Add(segments[i]);
                    }
                }

                // Equal consecutive boundaries give no segments, so that piece is skipped.
                if (pathSegments.Count <= 0)
                    continue;

                var path = PolylineBuilderEx.CreatePolyline(pathSegments, attributeFlags, polyline.SpatialReference);
                if (!ReferenceEquals(path, null))
                    pieces.Push(path);
            }

            // Enumerating the stack yields the pieces in reverse push order.
            return pieces.Select(x => GeometryEngine.Instance.ExportToJSON(JsonExportFlags.jsonExportDefaults, x)).ToArray();
        }
    }
}
