/*
 * Rotates, moves, merges and splits ArcGIS Pro polygons, polylines and multipoints by rebuilding
 * them vertex by vertex. RotatePolygon and TranslatePolygon break each ring into an ordered vertex
 * list, pass it to RotatePoints or TranslatePoints, and rebuild a polygon from the first path of
 * each result. TranslatePoint does the per-vertex move for the polyline and multipoint methods
 * too. The spatial reference and Z/M flags given to the constructor decide how each new vertex is
 * built, and whether the combined geometries carry Z and M.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class GeometryTransformer
    {

        /// <summary>
        /// Given to every vertex built by RotatePoints and TranslatePoint; the combine methods use
        /// their own spatialReference argument instead.
        /// </summary>
        private readonly SpatialReference _spatialReference;
        /// <summary>
        /// When true, each new vertex copies the source Z, and the combine builders are marked as
        /// having Z; when false, Z is not copied.
        /// </summary>
        private readonly bool _hasZ;
        private readonly bool _hasM;


        public GeometryTransformer(SpatialReference inSpatialReference, bool inHasZ, bool inHasM)
        {
            _spatialReference = inSpatialReference;
            _hasZ = inHasZ;
            _hasM = inHasM;
        }



        /// <summary>
        /// Turns every ring about the polygon's label point, a point placed inside the polygon
        /// rather than the centroid, so all parts share one pivot. inAngle goes to Math.Sin and
        /// Math.Cos, so it is in radians.
        /// </summary>
        public Polygon RotatePolygon(Polygon inPolygon, double inAngle)
        {
            MapPoint polygonCenter = GeometryEngine.Instance.LabelPoint(inPolygon);
            double polygonCenterX = polygonCenter.X;
            double polygonCenterY = polygonCenter.Y;

            List<ReadOnlySegmentCollection> newPolygon = new List<ReadOnlySegmentCollection>();

            using IEnumerator<ReadOnlySegmentCollection> polygonParts = inPolygon.Parts.GetEnumerator();
            while (polygonParts.MoveNext())
            {
                ReadOnlySegmentCollection polygonPart = polygonParts.Current;

                // Vertices are the first segment's start point followed by every segment's end
                // point, so a ring of n segments gives n+1 points with the first repeated at the
                // end. Only endpoints are kept, so the rebuilt ring joins them with straight
                // segments.
                List<MapPoint> polygonVertices = new List<MapPoint>(polygonPart.Count + 1);
                polygonVertices.Add(polygonPart[0].StartPoint);

                using IEnumerator<Segment> polygonSegments = polygonPart.GetEnumerator();
                while (polygonSegments.MoveNext())
                {
                    Segment polygonSegment = polygonSegments.Current;
                    polygonVertices.Add(polygonSegment.EndPoint);
                }

                // The list holds one ring, so the returned polyline has one path, and Parts[0] is
                // that whole ring.
                Polyline newPolyline = RotatePoints(polygonVertices, inAngle, polygonCenterX, polygonCenterY);
                newPolygon.Add(newPolyline.Parts[0]);
            }
            /*------------------------------------------------------------------------------
            Creating the new paths.
            ------------------------------------------------------------------------------*/
            return PolygonBuilderEx.CreatePolygon(newPolygon, null);
        }

        /// <param name="inPolyline">Line that will be rotated.</param>
        /// <param name="inAngle">Rotation angle.</param>
        /// <returns>Rotated polyline.</returns>
        public Polyline RotatePoints(List<MapPoint> inPolyline, double inAngle, double inXCenter, double inYCenter)
        {
            // rotatedX holds the sine and rotatedY the cosine despite their names. The loop
            // applies x' = dx·cos − dy·sin + cx and y' = dx·sin + dy·cos + cy. For example, angle
            // π/2, point (1,0) and centre (0,0) give sin 1 and cos 0, so the point moves to (0,1):
            // positive angles turn counterclockwise.
            double rotatedX = Math.Sin(inAngle);
            double rotatedY = Math.Cos(inAngle);

            int pointIndex = 0;
            while (pointIndex < inPolyline.Count)
            {
                MapPoint inputPoint = inPolyline[pointIndex];

                double tmpX = inputPoint.X - inXCenter;
                double tmpY = inputPoint.Y - inYCenter;

                var rotatedPoint = new MapPointBuilderEx((tmpX * rotatedY) - (tmpY * rotatedX) + inXCenter, (tmpX * rotatedX) + (tmpY * rotatedY) + inYCenter, _spatialReference);
                if (_hasZ)
                {
                    rotatedPoint.Z = inputPoint.Z;
                }
                if (_hasM)
                {
                    rotatedPoint.M = inputPoint.M;
                }

                // Each rotated point overwrites its entry, so the caller's list is changed in
                // place as well as returned inside the new polyline.
                inPolyline[pointIndex] = rotatedPoint.ToGeometry();

                pointIndex += 1;
            }
            /*------------------------------------------------------------------------------
            Rebuild polyline and add to new geometry.
            ------------------------------------------------------------------------------*/
            return PolylineBuilderEx.CreatePolyline(inPolyline, null);

        }

        public Polygon TranslatePolygon(Polygon inPolygon, double inMoveX, double inMoveY)
        {
            // These locals carry the move offsets, not a centre; the polygon is shifted rather
            // than turned about any point.
            double polygonCenterX = inMoveX;
            double polygonCenterY = inMoveY;

            List<ReadOnlySegmentCollection> newPolygon = new List<ReadOnlySegmentCollection>();

            using IEnumerator<ReadOnlySegmentCollection> polygonParts = inPolygon.Parts.GetEnumerator();
            while (polygonParts.MoveNext())
            {
                ReadOnlySegmentCollection polygonPart = polygonParts.Current;

                List<MapPoint> polygonVertices = new List<MapPoint>(polygonPart.Count + 1);
                polygonVertices.Add(polygonPart[0].StartPoint);

                using IEnumerator<Segment> polygonSegments = polygonPart.GetEnumerator();
                while (polygonSegments.MoveNext())
                {
                    Segment polygonSegment = polygonSegments.Current;
                    polygonVertices.Add(polygonSegment.EndPoint);
                }

                Polyline newPolyline = TranslatePoints(polygonVertices, polygonCenterX, polygonCenterY);
                newPolygon.Add(newPolyline.Parts[0]);
            }
            /*------------------------------------------------------------------------------
            Creating the new paths.
            ------------------------------------------------------------------------------*/
            return PolygonBuilderEx.CreatePolygon(newPolygon, null);
        }

        /// <summary>
        /// Like RotatePoints, this overwrites the caller's list entries with the moved points
        /// before building the polyline from them.
        /// </summary>
        public Polyline TranslatePoints(List<MapPoint> inPolyline, double inMoveX, double inMoveY)
        {
            int pointIndex = 0;
            while (pointIndex < inPolyline.Count)
            {
                inPolyline[pointIndex] = TranslatePoint(inPolyline[pointIndex], inMoveX, inMoveY);

                pointIndex += 1;
            }
            /*------------------------------------------------------------------------------
            Rebuild polyline and add to new geometry.
            ------------------------------------------------------------------------------*/
            return PolylineBuilderEx.CreatePolyline(inPolyline, null);

        }

        public Polyline TranslatePolyline(Polyline inPolyline, double inMoveX, double inMoveY)
        {
            // Points lists the vertices of every part in order, and building from one point
            // sequence gives a single path, so the parts of a multipart input end up joined into
            // one path.
            return PolylineBuilderEx.CreatePolyline(inPolyline.Points.Select(point => TranslatePoint(point, inMoveX, inMoveY)), null);



        }

        /// <summary>
        /// Adds the offsets to X and Y, for example (10,20) moved by (5,−3) gives (15,17). Z and M
        /// are copied unchanged only when the constructor flags ask for them.
        /// </summary>
        public MapPoint TranslatePoint(MapPoint inputPolygon, double x, double y)
        {
            double newX = inputPolygon.X + x;
            double newY = inputPolygon.Y + y;

            var rotatedPoint = new MapPointBuilderEx(newX, newY, _spatialReference);
            if (_hasZ)
            {
                rotatedPoint.Z = inputPolygon.Z;
            }
            if (_hasM)
            {
                rotatedPoint.M = inputPolygon.M;
            }

            return rotatedPoint.ToGeometry();

        }


        public Multipoint TranslateMultipoint(Multipoint inPolyline, double inMoveX, double inMoveY)
        {
            // Each point is moved independently through TranslatePoint; the point count and order
            // are kept.
            return MultipointBuilderEx.CreateMultipoint(inPolyline.Points.Select(point => TranslatePoint(point, inMoveX, inMoveY)), null);



        }

        /// <summary>
        /// Puts the parts of all input polygons, in array order, into one polygon. Each part's
        /// segments are converted by ToolConverting.ConvertSegmentCollection before being added,
        /// and an empty array gives a polygon with no parts.
        /// </summary>
        public Polygon CombinePolygons(Polygon[] inPolygons, SpatialReference spatialReference)
        {
            Polygon[] thisPolygon = inPolygons;
            int partsIndex = 0;
            List<List<Segment>> geometryParts = new List<List<Segment>>();
            while (partsIndex < thisPolygon.Length)
            {
                using IEnumerator<ReadOnlySegmentCollection> allParts = thisPolygon[partsIndex].Parts.GetEnumerator();
                while (allParts.MoveNext())
                {
                    ReadOnlySegmentCollection part = allParts.Current;
                    geometryParts.Add(ToolConverting.ConvertSegmentCollection(part));
                }
                partsIndex += 1;
            }

            PolygonBuilderEx writer = new PolygonBuilderEx((SpatialReference)null);
            // The spatial reference comes from the argument, and HasZ and HasM come from this
            // instance, whatever the inputs carry.
            writer.SpatialReference = spatialReference;
            writer.HasZ = _hasZ;
            writer.HasM = _hasM;
            writer.AddParts(geometryParts);
            return writer.ToGeometry();
        }

        /// <summary>
        /// Same steps as CombinePolygons, but the parts of all input polylines go into one
        /// polyline.
        /// </summary>
        public Polyline CombinePolylines(Polyline[] inPolylines, SpatialReference spatialReference)
        {
            Polyline[] thisPolygon = inPolylines;
            int partsIndex = 0;
            List<List<Segment>> geometryParts = new List<List<Segment>>();
            while (partsIndex < thisPolygon.Length)
            {
                using IEnumerator<ReadOnlySegmentCollection> allParts = thisPolygon[partsIndex].Parts.GetEnumerator();
                while (allParts.MoveNext())
                {
                    ReadOnlySegmentCollection part = allParts.Current;
                    geometryParts.Add(ToolConverting.ConvertSegmentCollection(part));
                }
                partsIndex += 1;
            }

            PolylineBuilderEx writer = new PolylineBuilderEx((SpatialReference)null);
            writer.SpatialReference = spatialReference;
            writer.HasZ = _hasZ;
            writer.HasM = _hasM;
            writer.AddParts(geometryParts);
            return writer.ToGeometry();
        }


        /// <summary>
        /// Each part, inner rings included, becomes its own polygon with the input's spatial
        /// reference, in the order of Parts. The method needs no instance state, so it is static.
        /// </summary>
        public static List<Polygon> SplitPolygon(Polygon inPolygon)
        {
            List<Polygon> newPolygon = new List<Polygon>();
            using IEnumerator<ReadOnlySegmentCollection> polygonParts = inPolygon.Parts.GetEnumerator();
            while (polygonParts.MoveNext())
            {
                ReadOnlySegmentCollection polygonPart = polygonParts.Current;
                newPolygon.Add(PolygonBuilderEx.CreatePolygon(polygonPart, inPolygon.SpatialReference));
            }
            return newPolygon;
        }

        /// <summary>
        /// Each path of the input becomes a separate single-part polyline that keeps the input's
        /// spatial reference.
        /// </summary>
        public static List<Polyline> SplitPolyline(Polyline inPolyline)
        {
            List<Polyline> newPolygon = new List<Polyline>();
            using IEnumerator<ReadOnlySegmentCollection> polylineParts = inPolyline.Parts.GetEnumerator();
            while (polylineParts.MoveNext())
            {
                ReadOnlySegmentCollection polylinePart = polylineParts.Current;
                newPolygon.Add(PolylineBuilderEx.CreatePolyline(polylinePart, inPolyline.SpatialReference));
            }
            return newPolygon;
        }

    }
}
