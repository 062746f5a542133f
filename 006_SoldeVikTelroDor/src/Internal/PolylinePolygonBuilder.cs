/*
 * Turns a set of polylines into polygons by cleaning the lines and passing them to a
 * GeometryCodec3, which produces the polygon results. ApplySettings must run before
 * TryAddPolylines, because that method reads the spatial reference and tolerance it stores.
 * TryAddPolylines drops short lines under one condition, splits multipart lines into single parts
 * and densifies curves. It also gathers the combined extent and vertex count and sends them, with
 * the lines, to the codec. BuildPolygon or EnumeratePolygons then read the codec's output and
 * create polygons in the stored spatial reference.
 */
using ArcGIS.Core.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;


namespace SoldeVik.TelroDor.Internal
{
    // Collects polylines and builds polygons from them
    sealed class PolylinePolygonBuilder : IDisposable
    {
        readonly GeometryCodec3 _codec;
        SpatialReference _ResultingSR;
        double _fuzzyFactor;
        bool _disposed;
        readonly List<Polyline> _PartList = [];
        public PolylinePolygonBuilder(ProgressNotifier progress)
        {
            _codec = new GeometryCodec3(progress);
        }
        public void ApplySettings(ToleranceOptions p2u)
        {
            _ResultingSR = p2u.SpatialReference;
            _fuzzyFactor = p2u.Tolerance;
        }
        public bool TryAddPolylines(IEnumerable<Polyline> PartList)
        {
            // Each call replaces the previously added lines instead of adding to them.
            _PartList.Clear();
            _PartList.AddRange(PartList);

            // deal with empty geometries in the feature class
            if (_PartList.Count < 1) return false;
            double fuzzying = Geoms.GetGeometryFuzziness(_ResultingSR);

            // Lines shorter than the tolerance are removed only when the tolerance does not exceed
            // the spatial reference's fuzziness; otherwise every line is kept.
            if (_fuzzyFactor <= fuzzying) _PartList.RemoveAll(poly => poly.Length < _fuzzyFactor);
            SplitMultipartPolylines(); // every part becomes a polyline of its own

            double resFactor = _ResultingSR.IsGeographic
                ? 0.0008993220460755659 // ~ 100 m on the equator in degrees
                : ToSpatialReferenceUnits(100d, LinearUnit.Meters, _ResultingSR); // 100 m in resulting spatial reference units

            // The bounds start inverted so that the first non-empty extent replaces them. If every
            // polyline has zero points, these extreme values are passed on unchanged.
            int EstVertexCount = 0;
            double XMin = double.MaxValue;
            double XMax = double.MinValue;
            double YMax = double.MinValue;
            double YMin = double.MaxValue;
            for (int PolyCount = 0; PolyCount < _PartList.Count; PolyCount++) // loop over all single polylines
            {
                Polyline p = _PartList[PolyCount];
                // Empty polylines add nothing to the extent or vertex count but stay in the list
                // sent to the codec.
                if (p.PointCount == 0) continue;

                ArcGIS.Core.Geometry.Envelope ext = p.Extent;
                double xMin = ext.XMin;
                double yMin = ext.YMin;
                double xMax = ext.XMax;
                double yMax = ext.YMax;
                if (xMin < XMin) XMin = xMin;
                if (yMin < YMin) YMin = yMin;
                if (xMax > XMax) XMax = xMax;
                if (yMax > YMax) YMax = yMax;

                // curves are densified and simplified
                if (p.HasCurves)
                {
                    // Curves are replaced by straight segments no longer than the fuzziness. The
                    // vertex count is taken after this step, so it includes the added vertices.
                    p = (Polyline)GeometryEngine.Instance.DensifyByLength(p, fuzzying);
                    p = (Polyline)GeometryEngine.Instance.SimplifyAsFeature(p, true);
                }
                _PartList[PolyCount] = p;
                EstVertexCount += p.PointCount;
            }
            // All single polylines are processed - now setting values for the Procedures
            VertexRecord p4P = new()
            {
                CoordX = _fuzzyFactor,
                CoordY = fuzzying,
                CoordZ = resFactor,
                Shape = new Envelope2(XMin, XMax, YMin, YMax),
                Index = EstVertexCount
            };
            // The source settings are set before the items, and the write is attempted only after
            // both.
            _codec.SetSource(p4P);
            _codec.SetItems(_PartList.Select(GeometryExtensions2.ToPolylineData));

            return _codec.TryWrite();
        }
        public Polygon BuildPolygon()
        {
            PolylineGeometry result = _codec.Read();
            // A null read from the codec is passed on as a null polygon.
            if (result == null) return null;
            return PolygonWriter.Create(result.ToPolygon(), _ResultingSR);
        }
        public IEnumerable<Polygon> EnumeratePolygons()
        {
            // Runs lazily, so the codec is read only while the caller enumerates.
            foreach (PolylineGeometry result in _codec.Enumerate())
            {
                yield return PolygonWriter.Create(result.ToPolygon(), _ResultingSR);
            }
        }
        void SplitMultipartPolylines()
        {
            List<Polyline> additionalParts = [];
            for (int polyCount = 0; polyCount < _PartList.Count; polyCount++)
            {
                // A line whose simplified form has one part keeps its original, unsimplified
                // geometry. Only multipart results are split, and they are split from the
                // simplified form.
                Polyline p = GeometryEngine.Instance.SimplifyPolyline(_PartList[polyCount], SimplifyType.Planar, true);
                if (p.PartCount == 1) continue;
                List<Polyline> parts = SplitParts(p).ToList();
                if (!parts.Any()) continue;
                _PartList[polyCount] = parts.First();
                additionalParts.AddRange(parts.Skip(1));
            }
            // Extra parts are appended after the loop, so the loop does not visit them again.
            _PartList.AddRange(additionalParts);
        }
        /// <summary>
        /// For projected references, converts to meters and divides by the unit's conversion
        /// factor; for example, 100 m in a foot-based system of factor 0.3048 gives about 328.08.
        /// For geographic references, converts to degrees and rescales by radians per degree over
        /// the unit's radians factor. Any other reference returns the value unchanged.
        /// </summary>
        static double ToSpatialReferenceUnits(double v, Unit unit, SpatialReference sr)
        {
            if (unit == null) throw new ArgumentNullException(string.Empty);
            if (sr == null) throw new ArgumentNullException(string.Empty);

            if (sr.IsProjected)
            {
                LinearUnit linearUnit = (LinearUnit)sr.Unit;
                return FromUnit2Unit(v, unit, LinearUnit.Meters) / linearUnit.ConversionFactor;
            }
            if (sr.IsGeographic)
            {
                AngularUnit angularUnit = (AngularUnit)sr.Unit;
                return FromUnit2Unit(v, unit, AngularUnit.Degrees) * (0.017453292519943295 / angularUnit.ConversionFactor);
            }
            return v;
        }
        static IEnumerable<Polyline> SplitParts(Polyline p)
        {
            SpatialReference sr = p.SpatialReference;
            foreach (ReadOnlySegmentCollection part in p.Parts)
            {
                yield return PolylineBuilderEx.CreatePolyline(part, sr);
            }
        }
        /// <summary>
        /// Both units must share a UnitType, otherwise NotSupportedException is thrown. The
        /// conversion is then dispatched to the matching ConvertTo.
        /// </summary>
        static double FromUnit2Unit(double v, Unit source, Unit target)
        {
            // source unit must be either linear, angular or area
            if (source == null) throw new ArgumentNullException(string.Empty);
            // target unit must be either linear, angular or area
            if (target == null) throw new ArgumentNullException(string.Empty);

            UnitType uTypeFrom = source.UnitType;
            UnitType uTypeTo = target.UnitType;
            if (uTypeFrom != uTypeTo)
                throw new NotSupportedException($"Cannot convert in different unit types (from {source.Name} " +
                    $"to {target.Name}).");

            switch (source.UnitType)
            {
                case UnitType.Angular:
                    return ((AngularUnit)source).ConvertTo(v, (AngularUnit)target);
                case UnitType.Area:
                    return ((AreaUnit)source).ConvertTo(v, (AreaUnit)target);
                case UnitType.Linear:
                    return ((LinearUnit)source).ConvertTo(v, (LinearUnit)target);
                default:
                    throw new ArgumentException($"Cannot convert unit type {source.UnitType}).", string.Empty);
            }
        }
        /// <summary>
        /// Repeated calls do nothing after the first; the codec is disposed only when called with
        /// disposing true.
        /// </summary>
        void Dispose(bool disposing)
        {
            if (_disposed) return;
            if (disposing) _codec.Dispose();
            _disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
        }
    }
}
