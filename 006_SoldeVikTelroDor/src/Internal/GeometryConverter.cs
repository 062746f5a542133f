/*
 * Turns ArcGIS geometries into KML geometry objects. ConvertGeometry dispatches on the runtime
 * type to one converter per shape. Every converter returns null for empty input, stamps each KML
 * piece with the shared altitude mode and extrude flag, and hands vertex creation to the single
 * settings object exposed by Options, so settings changed there apply to all later conversions.
 * Polylines and polygons with curves are densified and simplified first. Multi-part results
 * collapse to a bare geometry when only one part survives and become a MultiGeometry otherwise.
 */
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Geometry;
using KML = SoldeVik.KML;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>Represents the geometry converter to KML.</summary>
    internal sealed class KmlGeometryConverter
    {
        /// <summary>The default converter.</summary>
        private readonly GeometryConverterSettings defaultConverter = new GeometryConverterSettings();

        /// <summary>Altitude mode for KML.</summary>
        private KML.AltitudeMode altitudeMode;

        /// <summary>A value indicating whether the converted geometries are extruded.</summary>
        private bool includeZ;

        /// <summary>Gets the coordinate conversion options.</summary>
        /// <value>The coordinate conversion options.</value>
        public GeometryConverterSettings Options
        {
            get
            {
                // The same settings instance is returned on every call, so callers configure
                // altitude handling by changing its properties before converting; there is no way
                // to replace it.
                return this.defaultConverter;
            }
        }

        /// <summary>Gets or sets the altitude mode.</summary>
        /// <value>The altitude mode.</value>
        public KML.AltitudeMode ElevationMode
        {
            get
            {
                return this.altitudeMode;
            }

            set
            {
                this.altitudeMode = value;
            }
        }

        /// <summary>Gets or sets a value indicating whether the converted geometries are extruded.</summary>
        /// <value>A value indicating whether the converted geometries are extruded.</value>
        public bool IncludeZ
        {
            get
            {
                return this.includeZ;
            }

            set
            {
                // The flag is copied to the Extrude property of every KML point, line and polygon
                // produced afterwards; it does not decide whether Z values are read.
                this.includeZ = value;
            }
        }

        /// <summary>Convert geometry to KML geometry.</summary>
        /// <param name="geometry">A geometry to convert.</param>
        /// <returns>KML geometry.</returns>
        public Geometry2 ConvertGeometry(Geometry geometry)
        {
            // Matches on the runtime type; a null geometry or any type not listed falls to the
            // default case and yields null, so callers must handle a null result.
            switch (geometry)
            {
                case MapPoint mapPoint:
                    return this.ConvertPoint(mapPoint);
                case Multipoint multipoint:
                    return this.ConvertMultipoint(multipoint);
                case Polyline polyline:
                    return this.ConvertPolyline(polyline);
                case Polygon polygon:
                    return this.ConvertPolygon(polygon);
                case Multipatch multipatch:
                    return this.ConvertMultipatch(multipatch);
                default:
                    return null; // Unsupported geometry type.
            }
        }

        /// <summary>Convert Point to KML geometry.</summary>
        /// <param name="point">A point to convert.</param>
        /// <returns>KML geometry.</returns>
        public KmlPoint ConvertPoint(MapPoint point)
        {
            if (point.IsEmpty)
            {
                return null;
            }

            KmlPoint pointKml = new KmlPoint();
            // The altitude comes from Options, so the fixed altitude, unit conversion, multiplier
            // and added value all apply to this single vertex.
            pointKml.Coordinates = this.Options.CreateVertex(point);
            pointKml.AltitudeMode = this.altitudeMode;
            pointKml.Extrude = this.includeZ;
            return pointKml;
        }

        /// <summary>Convert Multipoint to KML geometry.</summary>
        /// <param name="multipoint">A multipoint to convert.</param>
        /// <returns>KML geometry.</returns>
        public MultiGeometry ConvertMultipoint(Multipoint multipoint)
        {
            if (multipoint.IsEmpty)
            {
                return null;
            }

            List<Geometry2> geometryKmls = new List<Geometry2>(multipoint.PointCount);
            foreach (MapPoint point in multipoint.Points)
            {
                // ConvertPoint returns null for empty points and those are skipped, so the
                // MultiGeometry may hold fewer points than PointCount, or none at all.
                KmlPoint pointKml = this.ConvertPoint(point);
                if (pointKml != null)
                {
                    geometryKmls.Add(pointKml);
                }
            }

            MultiGeometry multiGeometryKml = new MultiGeometry(geometryKmls);
            return multiGeometryKml;
        }

        /// <summary>Convert Polyline to KML LineString.</summary>
        /// <param name="polyline">A polyline to convert.</param>
        /// <returns>KML geometry.</returns>
        public Geometry2 ConvertPolyline(Polyline polyline)
        {
            if (polyline.IsEmpty)
            {
                return null;
            }

            // Curves are replaced by straight segments first, because only the vertices of each
            // part are exported below.
            polyline = Simplify(polyline);

            List<Geometry2> lineStringsKml = new List<Geometry2>(polyline.PartCount);
            foreach (ReadOnlySegmentCollection segmentCollection in polyline.Parts)
            {
                // Each part is rebuilt as a standalone polyline with the same spatial reference
                // and Z/M flags, only to read its vertices in order.
                LineString lineStringKml = this.ConvertPointsToLineString(PolylineBuilderEx.CreatePolyline(segmentCollection, polyline.SpatialReference, polyline.HasZ, polyline.HasM).Points);
                if (lineStringKml != null)
                {
                    lineStringsKml.Add(lineStringKml);
                }
            }

            // Parts whose rebuilt polyline has no points give null and were skipped above; if none
            // remain the whole polyline yields null.
            if (lineStringsKml.Count == 0)
            {
                return null; // There were no segments, or they could not be converted to any KML geometry.
            }

            // A single part is returned as a bare LineString rather than wrapped in a
            // MultiGeometry.
            if (lineStringsKml.Count == 1)
            {
                return lineStringsKml[0];
            }

            MultiGeometry multiGeometryKml = new MultiGeometry(lineStringsKml);
            return multiGeometryKml;
        }

        /// <summary>Convert Point collection to KML geometry.</summary>
        /// <param name="points">A point collection to convert.</param>
        /// <returns>KML geometry.</returns>
        private LineString ConvertPointsToLineString(IReadOnlyCollection<MapPoint> points)
        {
            if (points == null || points.Count == 0)
            {
                return null; // There must be at least one point.
            }

            LineString lineStringKml = new LineString();
            lineStringKml.Coordinates = this.Options.CreateVertices(points);
            lineStringKml.AltitudeMode = this.altitudeMode;
            lineStringKml.Extrude = this.includeZ;
            return lineStringKml;
        }

        /// <summary>Convert Polygon to KML geometry.</summary>
        /// <param name="polygon">A polygon to convert.</param>
        /// <returns>KML geometry.</returns>
        public Geometry2 ConvertPolygon(Polygon polygon)
        {
            if (polygon.IsEmpty)
            {
                return null;
            }

            polygon = Simplify(polygon);

            // Convert each ring into KMLPolygon.
            List<Geometry2> polygonsKml = new List<Geometry2>();
            foreach (ReadOnlySegmentCollection segmentCollection in polygon.Parts)
            {
                // A new KmlPolygon is made for every ring but only kept when the ring turns out to
                // be exterior; for holes it is discarded.
                KmlPolygon polygonKml = new KmlPolygon();
                polygonKml.AltitudeMode = this.altitudeMode;
                polygonKml.Extrude = this.includeZ;

                Polygon polygonSegmentCollection = PolygonBuilderEx.CreatePolygon(segmentCollection, polygon.SpatialReference, polygon.HasZ, polygon.HasM);
                // A ring with positive area is taken as exterior; zero or negative area marks a
                // hole, so degenerate rings are handled as holes too.
                bool isHole = !(polygonSegmentCollection.Area > 0d);
                if (!isHole)
                {
                    // Add exterior ring.
                    CoordinateCollection coordinates = this.Options.CreateVertices(polygonSegmentCollection.Points);
                    LinearRing ringKml = new LinearRing();
                    ringKml.Coordinates = coordinates;
                    polygonKml.OuterBoundary = ringKml;
                    polygonsKml.Add(polygonKml);
                }
                else if (polygonsKml.Count > 0)
                {
                    // Add interior ring.
                    CoordinateCollection coordinates = this.Options.CreateVertices(polygonSegmentCollection.Points);
                    // A hole is attached to the most recently added exterior ring, so the result
                    // depends on each exterior ring coming before its holes in part order; holes
                    // met before any exterior ring are dropped by the Count check above.
                    List<LinearRing> innerBoundaries = ((KmlPolygon)polygonsKml.Last()).InnerBoundaries;
                    LinearRing ringKml = new LinearRing();
                    ringKml.Coordinates = coordinates;
                    innerBoundaries.Add(ringKml);
                }
            }

            // Convert list of polygons.
            if (polygonsKml.Count == 0)
            {
                return null; // Polygon doesn't contain any exterior rings.
            }

            if (polygonsKml.Count == 1)
            {
                return polygonsKml[0];
            }

            MultiGeometry multiGeometryKml = new MultiGeometry(polygonsKml);
            return multiGeometryKml;
        }

        /// <summary>Converts a Multipatch to KML Geometry.</summary>
        /// <param name="multipatch">Input Multipatch geometry.</param>
        /// <returns>Converted KML geometry.</returns>
        public Geometry2 ConvertMultipatch(Multipatch multipatch)
        {
            if (multipatch.IsEmpty)
            {
                return null;
            }

            // Convert each patch into a polygon.
            var polygonsKml = new List<Geometry2>();
            ReadOnlyPointCollection points = multipatch.Points;
            var patchPoints = new List<MapPoint>();
            // The list is exposed through an ICollection variable because Copy takes it by ref,
            // and a ref argument must have exactly the parameter's type.
            ICollection<MapPoint> patchPointCollection = patchPoints;
            int patchCount = multipatch.PatchCount;
            // Every patch becomes its own single-ring KmlPolygon, so a multipatch with N patches
            // yields N polygons; the patch kind is not examined and no inner rings are produced.
            for (int patch = 0; patch < patchCount; patch++)
            {
                // get the points for the patch
                int startIndex = multipatch.GetPatchStartPointIndex(patch);
                int patchPointCount = multipatch.GetPatchPointCount(patch);
                // Copies this patch's point range from the multipatch's point collection into the
                // reused patchPoints list, which then feeds the ring's vertices.
                points.Copy(startIndex, patchPointCount, ref patchPointCollection);

                KmlPolygon polygonKml = new KmlPolygon();
                LinearRing ringKml = new LinearRing();
                ringKml.Coordinates = this.Options.CreateVertices(patchPoints);
                polygonKml.OuterBoundary = ringKml;
                polygonKml.AltitudeMode = this.altitudeMode;
                polygonKml.Extrude = this.includeZ;
                polygonsKml.Add(polygonKml);
            }

            // Convert list of polygons.
            if (polygonsKml.Count == 0)
            {
                return null; // Multipatch doesn't contain any polygons.
            }

            if (polygonsKml.Count == 1)
            {
                return polygonsKml[0];
            }

            MultiGeometry multiGeometryKml = new MultiGeometry(polygonsKml);
            return multiGeometryKml;
        }

        /// <summary>Converts a distance value to meters.</summary>
        /// <param name="unit">The unit of the value.</param>
        /// <param name="value">The value to convert.</param>
        /// <returns>The value in meters, or the value itself when it is zero or the unit is unknown.</returns>
        public static double ConvertDistance(Unit unit, double value)
        {
            // Zero needs no conversion and a null unit leaves nothing to convert from, so both
            // return the input unchanged; otherwise, for example, 100 in feet becomes 30.48
            // meters.
            if (value == 0d || unit == null)
            {
                return value;
            }

            return unit is LinearUnit linearUnit ? linearUnit.ConvertTo(value, LinearUnit.Meters) : value;
        }

        /// <summary>Densifies curves and simplifies a shape's geometry to avoid invalid segments/features in KML.</summary>
        /// <typeparam name="T">Geometry to simplify.</typeparam>
        /// <param name="geometry">Geomery to simplify.</param>
        /// <returns>Simplified geometry.</returns>
        private static T Simplify<T>(T geometry)
            where T : Multipart
        {
            // Geometries without curves skip both engine calls and come back as the same instance.
            if (!geometry.HasCurves)
            {
                return geometry;
            }

            // Any exception is swallowed; if densifying succeeds and simplifying throws, the
            // densified geometry is kept because it was already assigned.
            try
            {
                // The casts rely on each engine result keeping the input's geometry type.
                geometry = (T)GeometryEngine.Instance.DensifyByLength(geometry, 0d);
                geometry = (T)GeometryEngine.Instance.SimplifyAsFeature(geometry, false);
            }
            catch
            {
                // It's possible that operation cannot be completed, since geometry is not valid. Output the geometry as is.
            }

            return geometry;
        }
    }
}
