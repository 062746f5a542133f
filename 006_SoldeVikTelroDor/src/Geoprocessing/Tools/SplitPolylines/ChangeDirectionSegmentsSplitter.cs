/*
 * Splits a polyline given as JSON into pieces wherever the direction changes or consecutive
 * segments don't meet, and returns each piece as JSON. Segments of all parts are walked in order
 * as pairs of previous and current segment. A pair that connects and keeps its direction stays in
 * the current piece; otherwise the piece is emitted and a new one begins. IsSameDirection compares
 * planar headings, and with Z also slopes, within a small angle tolerance.
 */
using ArcGIS.Core.Geometry;
using System.Collections.Generic;
using System.Linq;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Geoprocessing.Tools.SplitPolylines
{
    public static class ChangeDirectionSegmentsSplitter
    {
        public static string[] Process(string json, bool detectChangeDirectionMethod)
        {
            var lineColl = new List<ArcGIS.Core.Geometry.Geometry>();

            var commonGeom = GeometryEngine.Instance.ImportFromJson(JsonImportFlags.jsonImportDefaults, json) as Polyline;
            // Flattening across parts lets a gap between parts be caught by the endpoint test
            // below.
            var segments = commonGeom.Parts.SelectMany(part => part).ToArray();     // polyline.Parts.Flatten()

            var count = segments.Length;
            var spatRef = commonGeom.SpatialReference;
            var hasZ = commonGeom.HasZ;
            var hasM = commonGeom.HasM;
            var heightTol = spatRef.ZTolerance;
            var pointComparer = new ElevationMapPointComparer(spatRef.XYTolerance, spatRef.ZTolerance);

            // An empty polyline yields null rather than an empty array.
            if (count == 0)
                return null;

            var seg1 = segments[0];
            var sameDirPart = new List<Segment>();
            for (int i = 1; i < count; i++)
            {
                sameDirPart.Add(seg1);
                var seg2 = segments[i];

                // A current segment that doesn't start where the previous one ends always starts a
                // new piece.
                if (pointComparer.Equals(seg2.StartPoint, seg1.EndPoint))
                {
                    // Flat means there is no Z, or the shared vertex's Z lies within the Z
                    // tolerance of both the previous segment's start Z and the current segment's
                    // end Z.
                    var isFlat = !hasZ ||
                        (IsHeightInTol(seg1.EndPoint.Z, seg1.StartPoint.Z, heightTol) &&
                         IsHeightInTol(seg1.EndPoint.Z, seg2.EndPoint.Z, heightTol));

                    // With the flag set, flat pairs stay together without any direction check;
                    // seg1 is already in the piece.
                    if (!(isFlat && detectChangeDirectionMethod) && !IsSameDirection(seg2, seg1, hasZ))
                    {
                        lineColl.Add(CreatePolyline(sameDirPart, spatRef, hasZ, hasM));
                        sameDirPart.Clear();
                    }
                }
                else
                {
                    lineColl.Add(CreatePolyline(sameDirPart, spatRef, hasZ, hasM));
                    sameDirPart.Clear();
                }
                seg1 = seg2;
            }

            // The final segment closes the last piece, so a non-empty input always yields at least
            // one polyline.
            sameDirPart.Add(seg1);
            var lastLine = CreatePolyline(sameDirPart, spatRef, hasZ, hasM);
            lineColl.Add(lastLine);

            return lineColl.Select(b => GeometryEngine.Instance.ExportToJson(JsonExportFlags.jsonExportDefaults, PolylineBuilderEx.CreatePolyline(b as Polyline, null))).ToArray();
        }

        private static Geometry CreatePolyline(IEnumerable<Segment> segments, SpatialReference spatRef, bool hasZ, bool hasM)
        {
            var pbEx = new PolylineBuilderEx(spatRef);
            pbEx.HasZ = hasZ;
            pbEx.HasM = hasM;
            pbEx.AddSegments(segments);
            return pbEx.ToGeometry();
        }

        private static bool IsSameDirection(Segment seg2, Segment seg1, bool useZ)
        {
            var spatRef = seg2.SpatialReference;

            // numX1 and numY1 are the current segment's deltas, and numX2 and numY2 are the
            // previous segment's.
            var numX1 = seg2.EndPoint.X - seg2.StartPoint.X;
            var numY1 = seg2.EndPoint.Y - seg2.StartPoint.Y;
            var numX2 = seg1.EndPoint.X - seg1.StartPoint.X;
            var numY2 = seg1.EndPoint.Y - seg1.StartPoint.Y;
            // A segment that is axis-aligned on only one side counts as a turn; for example, dx 3,
            // dy 0 against dx 2, dy 1 returns false.
            if ((numX1 == 0d) != (numX2 == 0d) ||
                (numY1 == 0d) != (numY2 == 0d))
            {
                return false;
            }

            var recall = true;
            // Angle tolerance in radians for the atan2 comparisons.
            var errVal = 0.0002;

            if (useZ)
            {
                var prevThumbDeriv_n = seg2.EndPoint.Z - seg2.StartPoint.Z;
                var thumbDeriv_n = seg1.EndPoint.Z - seg1.StartPoint.Z;

                if ((prevThumbDeriv_n == 0d) != (thumbDeriv_n == 0d))
                {
                    return false;
                }

                if (spatRef.IsGeographic)
                {
                    // Because IsHeightInTol compares strictly, double.Epsilon lets angles match
                    // only when they are equal.
                    errVal = double.Epsilon;
                }
                else
                {
                    var nk_multiple = 1d;
                    try
                    {
                        // Falls back to a factor of 1 when the unit is missing or not linear, or
                        // when reading it throws.
                        nk_multiple = (seg2.SpatialReference?.Unit as LinearUnit)?.ConversionFactor ?? 1;
                    }
                    catch { }

                    prevThumbDeriv_n = ValueConverter.Convert(prevThumbDeriv_n * nk_multiple, UnitProvider.GetUnit(), seg2.SpatialReference);
                    thumbDeriv_n = ValueConverter.Convert(thumbDeriv_n * nk_multiple, UnitProvider.GetUnit(), seg2.SpatialReference);
                }

                // Zero rise on the current segment implies zero rise on the previous one too, so
                // the slopes match; otherwise the slope against X and the slope against Y must
                // each agree within errVal.
                recall = prevThumbDeriv_n == 0d ||
                    (IsHeightInTol(System.Math.Atan2(prevThumbDeriv_n, numX1), System.Math.Atan2(thumbDeriv_n, numX2), errVal) &&
                     IsHeightInTol(System.Math.Atan2(prevThumbDeriv_n, numY1), System.Math.Atan2(thumbDeriv_n, numY2), errVal));
            }

            if (recall)
            {
                // For example, a previous dx 1, dy 1 gives 0.78540 and a current dx 1, dy 1.0001
                // gives about 0.78545, a gap of 0.00005 under 0.0002, so the direction counts as
                // the same; a turn back along an axis (dx 2, then dx -1) differs by pi.
                return IsHeightInTol(System.Math.Atan2(numY1, numX1), System.Math.Atan2(numY2, numX2), errVal);
            }
            return false;
        }

        private static bool IsHeightInTol(double height1, double height2, double delta)
        {
            // The comparison is strict, so a difference exactly equal to delta falls outside the
            // tolerance.
            return (System.Math.Abs(height1 - height2) < delta);
        }
    }
}
