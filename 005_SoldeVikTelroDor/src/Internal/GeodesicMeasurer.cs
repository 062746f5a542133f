/*
 * Measures distances between ArcGIS geometries, either as planar straight-line lengths or as
 * ellipsoidal lengths whose spheroid constants are read from the spatial reference's WKT.
 * Geometries are first wrapped by ToGeodesicGeometry into GeometryMeasure objects, whose Tolerance
 * and Resolution carry a point's X and Y. MeasureGeometryDistance then dispatches on the second
 * geometry's type back to the first measure, which calls back into this class. Point-to-segment
 * distances come from MinimizeGeodesicDistance, which narrows an interval along the segment using
 * MeasurePointDistance. For projected data in geodesic mode, point coordinates are converted to
 * the geographic system before any arc is computed.
 */
using ArcGIS.Core.Geometry;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Holds the spheroid constants and the planar-or-geodesic mode for a single spatial reference;
    /// after construction only IsCalibrated changes.
    /// </summary>
    internal sealed class GeodesicMeasurer
    {
        /// <summary>
        /// π/180, used to turn degrees into radians.
        /// </summary>
        private const double DegreesToRadians = 0.017453292519943295;
        private readonly SpatialReference _spatialReference;
        private readonly SpatialReference _sourceSpatialReference;
        private readonly bool _projectToGeographic;
        /// <summary>
        /// Average of two semi-major axes and one semi-minor axis, used as the sphere radius by
        /// both arc formulas; with 6378137 and 6356752.314 it is about 6371008.77.
        /// </summary>
        private readonly double _meanRadius;
        private double _semiMajorAxis;
        private double _semiMinorAxis;
        private double _flattening;
        private readonly bool _isGeodesic;
        /// <summary>
        /// Decides whether MeasureMultipartDistance writes the closest points back into the two
        /// measures.
        /// </summary>
        private bool _isCalibrated;
        public GeodesicMeasurer(SpatialReference a, bool b)
        {
            _spatialReference = a;
            _sourceSpatialReference = a;
            // Projection to the geographic system happens only in geodesic mode and only for a
            // projected reference; planar mode keeps the native coordinates.
            _projectToGeographic = b && a.IsProjected;
            _isGeodesic = b;
            if (a != null && a.Datum != null)
            {
                // ParseSpheroid fills the semi-major axis, flattening and semi-minor axis, so it
                // must run before the mean radius is derived from them.
                ParseSpheroid(_spatialReference.Wkt);
                _meanRadius = (2.0 * _semiMajorAxis + _semiMinorAxis) / 3.0;
            }
        }
        public bool IsGeodesic
        {
            get { return _isGeodesic; }
        }
        public bool IsCalibrated
        {
            get { return _isCalibrated; }
            set { _isCalibrated = value; }
        }
        /// <summary>
        /// The second measure's geometry type chooses which method of the first measure does the
        /// work, and this instance is passed along so those methods can call back in; b is cast to
        /// the matching measure subtype, and any other type yields 0.
        /// </summary>
        public double MeasureGeometryDistance(GeometryMeasure a, GeometryMeasure b)
        {
            GeometryType geometryType = b.Geometry.GeometryType;
            switch (geometryType)
            {
                case GeometryType.Point:
                    {
                        return a.DistanceToShape(this, b);
                    }
                case GeometryType.Multipoint:
                    {
                        return a.DistanceToMultipoint(this, b as MultipointMeasure);
                    }
                case GeometryType.Polyline:
                    {
                        return a.DistanceToPolyline(this, b as PolylineMeasure);
                    }
                case GeometryType.Polygon:
                    {
                        return a.DistanceToPolygon(this, b as PolygonMeasure);
                    }
                default:
                    {
                        return 0.0;
                    }
            }
        }
        /// <summary>
        /// Flattens every part of both multipart geometries into a single segment list each, then
        /// measures between the two lists with SegmentDistance.
        /// </summary>
        public double MeasureMultipartDistance(GeometryMeasure a, GeometryMeasure b)
        {
            List<Segment> firstSegments = (a.Geometry as Multipart).Parts.SelectMany(part => part).ToList();
            List<Segment> secondSegments = (b.Geometry as Multipart).Parts.SelectMany(part => part).ToList();
            int? firstIndex = null;
            int? secondIndex = null;
            Coordinate2D firstPoint = default;
            Coordinate2D secondPoint = default;
            double distance;
            if (IsCalibrated)
            {
                distance = IsGeodesic
                    ? SegmentDistance.MeasureEllipsoidal(firstSegments, secondSegments, ref firstPoint, ref secondPoint, _semiMajorAxis, _semiMinorAxis, _flattening, _meanRadius)
                    : SegmentDistance.MeasurePlanar(firstSegments, secondSegments, ref firstPoint, ref secondPoint, ref firstIndex, ref secondIndex);
                // Calibrated mode stores each closest point in its measure's Tolerance (X) and
                // Resolution (Y), overwriting any earlier values.
                a.Tolerance = firstPoint.X;
                a.Resolution = firstPoint.Y;
                b.Tolerance = secondPoint.X;
                b.Resolution = secondPoint.Y;
            }
            else
            {
                // Uncalibrated planar measuring asks only for segment indices, so the measures are
                // left unchanged.
                distance = IsGeodesic
                    ? SegmentDistance.MeasureEllipsoidal(firstSegments, secondSegments, ref firstPoint, ref secondPoint, _semiMajorAxis, _semiMinorAxis, _flattening, _meanRadius)
                    : SegmentDistance.MeasurePlanarIndices(firstSegments, secondSegments, ref firstIndex, ref secondIndex);
            }
            return distance;
        }
        /// <summary>
        /// Always planar, whatever the instance mode: c and d receive the indices MeasurePlanar
        /// reports (they start as -1), and each measure receives its closest point in Tolerance and
        /// Resolution.
        /// </summary>
        public static double ComputeNearestSegments(GeometryMeasure a, GeometryMeasure b, ref int c, ref int d)
        {
            List<Segment> list = (a.Geometry as Multipart).Parts.SelectMany(part => part).ToList();
            List<Segment> list2 = (b.Geometry as Multipart).Parts.SelectMany(part => part).ToList();
            Coordinate2D firstPoint = default;
            Coordinate2D secondPoint = default;
            int? value = -1;
            int? value2 = -1;
            double result = SegmentDistance.MeasurePlanar(list, list2, ref firstPoint, ref secondPoint, ref value, ref value2);
            c = value.Value;
            d = value2.Value;
            a.Tolerance = firstPoint.X;
            a.Resolution = firstPoint.Y;
            b.Tolerance = secondPoint.X;
            b.Resolution = secondPoint.Y;
            return result;
        }
        /// <summary>
        /// Averages the coordinates component by component, so (0,0) and (10,4) give (5,2); the
        /// result carries no Geometry.
        /// </summary>
        private GeometryMeasure GetMidpoint(GeometryMeasure a, GeometryMeasure b)
        {
            GeometryMeasure result = new GeometryMeasure();
            result.Tolerance = (a.Tolerance + b.Tolerance) / 2.0;
            result.Resolution = (a.Resolution + b.Resolution) / 2.0;
            return result;
        }
        /// <summary>
        /// Walks the polyline's vertices in order, treating each step from one segment's end to the
        /// next as a straight piece, and keeps the smallest distance returned by
        /// MinimizeGeodesicDistance.
        /// </summary>
        public double FindNearestPointDistance(MapPoint a, Geometry b, ref double c, ref double d)
        {
            // Converting the point here puts it in the same system (geographic when projecting) as
            // the segment ends converted inside MinimizeGeodesicDistance.
            GeometryMeasure point = CreatePointMeasure(a);
            Polyline polyline = b as Polyline;
            double result = double.MaxValue;
            List<Segment> segments = polyline.Parts.SelectMany(part => part).ToList();
            double startX = segments[0].StartPoint.X;
            double startY = segments[0].StartPoint.Y;
            for (int index = 0; index < segments.Count; index++)
            {
                Segment segment = segments[index];
                double endX = segment.EndPoint.X;
                double endY = segment.EndPoint.Y;
                double distance = MinimizeGeodesicDistance(point, startX, startY, endX, endY, out double nearestX, out double nearestY);
                // c and d change only on a strictly smaller distance, so on a tie the earlier
                // piece wins and the caller's values stay untouched if no piece beats
                // double.MaxValue.
                if (distance < result)
                {
                    result = distance;
                    c = nearestX;
                    d = nearestY;
                }
                startX = endX;
                startY = endY;
            }
            return result;
        }
        /// <summary>
        /// Finds the point on the straight piece from (b,c) to (d,e) nearest to a by shrinking an
        /// interval, returning the distance and writing the nearest coordinates to f and g.
        /// </summary>
        public double MinimizeGeodesicDistance(
          GeometryMeasure a,
          double b,
          double c,
          double d,
          double e,
          out double f,
          out double g)
        {
            // Segment ends arrive in the native reference and must be moved to the geographic
            // system so they match the already converted point a.
            if (_projectToGeographic)
            {
                GeometryMeasure projectedStart = CreatePointMeasure(b, c);
                b = projectedStart.Tolerance;
                c = projectedStart.Resolution;
                GeometryMeasure projectedEnd = CreatePointMeasure(d, e);
                d = projectedEnd.Tolerance;
                e = projectedEnd.Resolution;
            }
            GeometryMeasure start = new GeometryMeasure();
            start.Tolerance = b;
            start.Resolution = c;
            GeometryMeasure end = new GeometryMeasure();
            end.Tolerance = d;
            end.Resolution = e;
            GeometryMeasure middle = GetMidpoint(start, end);
            double startDistance = MeasurePointDistance(a, start);
            double endDistance = MeasurePointDistance(a, end);
            double middleDistance = MeasurePointDistance(a, middle);
            // Stops once the midpoint distance is within a relative 1E-05 of the start distance;
            // for a at (0,1) on the piece (0,0)-(10,0), start is 1, middle 5.10 and end 10.05, so
            // the upper half is dropped repeatedly until the midpoint nears the start.
            while (Math.Abs(middleDistance - startDistance) / middleDistance > 1E-05)
            {
                // Distances rising from start through middle to end mean the minimum lies in the
                // first half.
                if (startDistance <= middleDistance && middleDistance <= endDistance)
                {
                    end = middle;
                    endDistance = middleDistance;
                    middle = GetMidpoint(start, end);
                    middleDistance = MeasurePointDistance(a, middle);
                }
                else if (endDistance <= middleDistance && middleDistance <= startDistance)
                {
                    start = middle;
                    startDistance = middleDistance;
                    middle = GetMidpoint(start, end);
                    middleDistance = MeasurePointDistance(a, middle);
                }
                else
                {
                    // When the middle is farthest and the start is no farther than the end, the
                    // start vertex itself is returned.
                    if (startDistance <= endDistance && endDistance <= middleDistance)
                    {
                        f = start.Tolerance;
                        g = start.Resolution;
                        return startDistance;
                    }
                    // Likewise, the end vertex is returned when it beats the start and the middle
                    // is farthest.
                    if (endDistance <= startDistance && startDistance <= middleDistance)
                    {
                        f = end.Tolerance;
                        g = end.Resolution;
                        return endDistance;
                    }
                    // When the middle is the lowest of the three, the quarter points show which
                    // side the minimum lies on.
                    GeometryMeasure firstQuarter = GetMidpoint(start, middle);
                    GeometryMeasure lastQuarter = GetMidpoint(end, middle);
                    double firstQuarterDistance = MeasurePointDistance(a, firstQuarter);
                    double lastQuarterDistance = MeasurePointDistance(a, lastQuarter);
                    if (firstQuarterDistance <= middleDistance)
                    {
                        end = middle;
                        endDistance = middleDistance;
                        middle = GetMidpoint(start, end);
                        middleDistance = MeasurePointDistance(a, middle);
                    }
                    else if (lastQuarterDistance <= middleDistance)
                    {
                        start = middle;
                        startDistance = middleDistance;
                        middle = GetMidpoint(start, end);
                        middleDistance = MeasurePointDistance(a, middle);
                    }
                    else
                    {
                        // Neither quarter is closer than the middle, so the interval shrinks to
                        // the central half around it; the stored start and end distances are not
                        // updated here.
                        start = firstQuarter;
                        end = lastQuarter;
                        middle = GetMidpoint(start, end);
                        middleDistance = MeasurePointDistance(a, middle);
                    }
                }
            }
            f = middle.Tolerance;
            g = middle.Resolution;
            return middleDistance;
        }
        /// <summary>
        /// When b is true the geometry is first projected into this measurer's reference; only
        /// points get coordinates filled in, other types just wrap the geometry, and unsupported
        /// types give null.
        /// </summary>
        public GeometryMeasure ToGeodesicGeometry(Geometry a, bool b)
        {
            if (b)
            {
                a = GeometryEngine.Instance.Project(a, _spatialReference);
            }
            switch (a.GeometryType)
            {
                case GeometryType.Point:
                    {
                        return CreatePointMeasure(a as MapPoint);
                    }
                case GeometryType.Multipoint:
                    {
                        return CreateMultipointMeasure(a);
                    }
                case GeometryType.Polyline:
                    {
                        return CreatePolylineMeasure(a);
                    }
                case GeometryType.Polygon:
                    {
                        return CreatePolygonMeasure(a);
                    }
            }
            return null;
        }
        /// <summary>
        /// Stores the point's X in Tolerance and Y in Resolution, after projecting to the
        /// geographic system when that mode is on, and keeps the converted point as Geometry.
        /// </summary>
        private GeometryMeasure CreatePointMeasure(MapPoint a)
        {
            if (_projectToGeographic)
            {
                a = GeometryEngine.Instance.Project(a, _spatialReference.Gcs) as MapPoint;
            }
            GeometryMeasure x = new GeometryMeasure();
            x.Tolerance = a.X;
            x.Resolution = a.Y;
            x.Geometry = a;
            return x;
        }
        /// <summary>
        /// The raw pair is read as coordinates in the native reference before being projected to
        /// its geographic system.
        /// </summary>
        private GeometryMeasure CreatePointMeasure(double a, double b)
        {
            if (_projectToGeographic)
            {
                MapPoint point = MapPointBuilderEx.CreateMapPoint(a, b, _spatialReference);
                point = GeometryEngine.Instance.Project(point, _spatialReference.Gcs) as MapPoint;
                a = point.X;
                b = point.Y;
            }
            GeometryMeasure x = new GeometryMeasure();
            x.Tolerance = a;
            x.Resolution = b;
            return x;
        }
        private GeometryMeasure CreateMultipointMeasure(Geometry a)
        {
            MultipointMeasure measure = new MultipointMeasure();
            measure.Geometry = a;
            return measure;
        }
        private GeometryMeasure CreatePolylineMeasure(Geometry a)
        {
            PolylineMeasure measure = new PolylineMeasure();
            measure.Geometry = a;
            return measure;
        }
        private GeometryMeasure CreatePolygonMeasure(Geometry a)
        {
            PolygonMeasure measure = new PolygonMeasure();
            measure.Geometry = a;
            return measure;
        }
        /// <summary>
        /// Geodesic mode passes Y as latitude and X as longitude; planar mode returns the Euclidean
        /// length, so (0,0) to (3,4) gives 5.
        /// </summary>
        public double MeasurePointDistance(GeometryMeasure a, GeometryMeasure b)
        {
            if (IsGeodesic)
            {
                return ComputeEllipsoidalArc(a.Resolution, a.Tolerance, b.Resolution, b.Tolerance);
            }
            double num = b.Tolerance - a.Tolerance;
            double num2 = b.Resolution - a.Resolution;
            return Math.Sqrt(num * num + num2 * num2);
        }
        /// <summary>
        /// Takes latitude, longitude, latitude, longitude in degrees and returns an ellipsoidal
        /// distance built from the half central angle plus flattening corrections on the mean
        /// radius.
        /// </summary>
        public double ComputeEllipsoidalArc(double a, double b, double c, double d)
        {
            b *= DegreesToRadians;
            // Both latitudes are negated, but only squared sines of their half sum and half
            // difference are used later, so the sign flip does not change the result.
            a *= -DegreesToRadians;
            d *= DegreesToRadians;
            c *= -DegreesToRadians;
            double meanLatitude = (a + c) / 2.0;
            double halfLatitudeDifference = (a - c) / 2.0;
            double halfLongitudeDifference = (b - d) / 2.0;
            double sinG = Math.Sin(halfLatitudeDifference);
            double sinG2 = sinG * sinG;
            double cosG2 = 1.0 - sinG2;
            double sinL = Math.Sin(halfLongitudeDifference);
            double sinL2 = sinL * sinL;
            double cosL2 = 1.0 - sinL2;
            double sinF = Math.Sin(meanLatitude);
            double sinF2 = sinF * sinF;
            double cosF2 = 1.0 - sinF2;
            double s = sinG2 * cosL2 + cosF2 * sinL2;
            double cc = cosG2 * cosL2 + sinF2 * sinL2;
            double sqrtS = Math.Sqrt(s);
            double sqrtC = Math.Sqrt(cc);
            double omega = Math.Atan2(sqrtS, sqrtC);
            // Identical points give a zero angle, and returning here avoids the division by omega
            // below.
            if (omega == 0.0)
            {
                return 0.0;
            }
            // The correction terms weight the flattening by the mean-latitude and
            // half-latitude-difference factors, so with zero flattening the result is the plain
            // spherical arc 2·omega·radius.
            double r3 = 3.0 * sqrtS * sqrtC / omega;
            double h1 = (r3 - 1.0) / (2.0 * cc);
            double h2 = (r3 + 1.0) / (2.0 * s);
            return 2.0 * omega * _meanRadius * (1.0 + _flattening * h1 * sinF2 * cosG2 - _flattening * h2 * cosF2 * sinG2);
        }
        /// <summary>
        /// Argument order differs from ComputeEllipsoidalArc: longitude, latitude, longitude,
        /// latitude in degrees; returns the mean radius times the haversine central angle.
        /// </summary>
        private double ComputeHaversineDistance(double a, double b, double c, double d)
        {
            b *= DegreesToRadians;
            a *= DegreesToRadians;
            d *= DegreesToRadians;
            c *= DegreesToRadians;
            double num = Math.Abs(c - a);
            double y = Math.Sin(Math.Abs(d - b) / 2.0);
            double num3 = Math.Sin(num / 2.0);
            double num4 = y * y + Math.Cos(b) * Math.Cos(d) * num3 * num3;
            double num6 = 2.0 * Math.Asin(Math.Sqrt(num4));
            return _meanRadius * num6;
        }
        /// <summary>
        /// Same longitude, latitude, longitude, latitude order as the haversine method; iterates
        /// the ellipsoidal longitude difference up to 100 times before applying the distance
        /// series.
        /// </summary>
        private double ComputeVincentyDistance(double a, double b, double c, double d)
        {
            b *= DegreesToRadians;
            a *= DegreesToRadians;
            d *= DegreesToRadians;
            c *= DegreesToRadians;
            // Reduced latitudes fold the flattening into the latitudes so the iteration can work
            // on an auxiliary sphere.
            double reducedLatitude1 = Math.Atan((1.0 - _flattening) * Math.Tan(b));
            double reducedLatitude2 = Math.Atan((1.0 - _flattening) * Math.Tan(d));
            double sinU1 = Math.Sin(reducedLatitude1);
            double cosU1 = Math.Cos(reducedLatitude1);
            double sinU2 = Math.Sin(reducedLatitude2);
            double cosU2 = Math.Cos(reducedLatitude2);
            double longitudeDifference = c - a;
            double lambda = longitudeDifference;
            double previousLambda = 0.0;
            int iterations = 100;
            double sinSigma;
            double cosSigma;
            double sigma;
            double cosSqAlpha;
            double cos2SigmaM;
            do
            {
                double sinLambda = Math.Sin(lambda);
                double cosLambda = Math.Cos(lambda);
                double num9 = cosU2 * sinLambda;
                double num10 = cosU1 * sinU2 - sinU1 * cosU2 * cosLambda;
                sinSigma = Math.Sqrt(num9 * num9 + num10 * num10);
                // A zero sine of the angular distance means the points coincide, so the distance
                // is 0.
                if (sinSigma == 0.0)
                {
                    return 0.0;
                }
                cosSigma = sinU1 * sinU2 + cosU1 * cosU2 * cosLambda;
                sigma = Math.Atan2(sinSigma, cosSigma);
                double sinAlpha = cosU1 * cosU2 * sinLambda / sinSigma;
                cosSqAlpha = 1.0 - sinAlpha * sinAlpha;
                cos2SigmaM = cosSigma - 2.0 * sinU1 * sinU2 / cosSqAlpha;
                double num16 = _flattening / 16.0 * cosSqAlpha * (4.0 + _flattening * (4.0 - 3.0 * cosSqAlpha));
                previousLambda = lambda;
                lambda = longitudeDifference + (1.0 - num16) * _flattening * sinAlpha * (sigma + num16 * sinSigma * (cos2SigmaM + num16 * cosSigma * (-1.0 + 2.0 * cos2SigmaM * cos2SigmaM)));
                // A longitude estimate beyond π means the iteration is diverging, as can happen
                // near antipodal points, so the method falls back to the closed-form arc with
                // arguments reordered to latitude first.
                if (Math.Abs(lambda) > Math.PI)
                {
                    return ComputeEllipsoidalArc(b * 180.0 / Math.PI, a * 180.0 / Math.PI, d * 180.0 / Math.PI, c * 180.0 / Math.PI);
                }
                // Converged once the relative change in lambda is at most 1E-09.
                if (!(Math.Abs((lambda - previousLambda) / lambda) > 1E-09))
                {
                    break;
                }
                iterations--;
            }
            while (iterations > 0);
            // Running out of iterations without converging also falls back to the closed-form arc.
            if (iterations == 0)
            {
                return ComputeEllipsoidalArc(b * 180.0 / Math.PI, a * 180.0 / Math.PI, d * 180.0 / Math.PI, c * 180.0 / Math.PI);
            }
            // Series terms from the second eccentricity squared, scaled by the squared cosine of
            // the azimuth, give the distance on the semi-minor axis.
            double num21 = _semiMinorAxis * _semiMinorAxis;
            double num22 = cosSqAlpha * (_semiMajorAxis * _semiMajorAxis - num21) / num21;
            double num23 = 1.0 + num22 / 16384.0 * (4096.0 + num22 * (-768.0 + num22 * (320.0 - 175.0 * num22)));
            double num24 = num22 / 1024.0 * (256.0 + num22 * (-128.0 + num22 * (74.0 - 47.0 * num22)));
            double num25 = num24 * sinSigma * (cos2SigmaM + 0.25 * num24 * (cosSigma * (-1.0 + 2.0 * cos2SigmaM * cos2SigmaM) - 0.16666666666666666 * num24 * cos2SigmaM * (-3.0 + 4.0 * sinSigma * sinSigma) * (-3.0 + 4.0 * cos2SigmaM * cos2SigmaM)));
            return _semiMinorAxis * num23 * (sigma - num25);
        }
        /// <summary>
        /// X is longitude and Y is latitude in degrees; atan2 is called with the north component
        /// first, so the raw angle counts from east toward north and the branches below turn it
        /// into a compass-style bearing.
        /// </summary>
        public static double ComputeBearing(MapPoint a, MapPoint b)
        {
            double num = DegreesToRadians * a.X;
            double num3 = DegreesToRadians * b.X;
            double num2 = DegreesToRadians * a.Y;
            double num4 = DegreesToRadians * b.Y;
            double y = Math.Cos(num2) * Math.Sin(num4) - Math.Sin(num2) * Math.Cos(num4) * Math.Cos(num3 - num);
            double x = Math.Sin(num3 - num) * Math.Cos(num4);
            double num6 = Math.Atan2(y, x) * 180.0 / Math.PI;
            // Raw angles between -90 and 90 become 90 minus the angle: east (0) gives 90, north
            // (90) gives 0 and south (-90) gives 180.
            if (num6 <= 90.0 && num6 >= -90.0)
            {
                num6 = 90.0 - num6;
            }
            else if (num6 >= 90.0 && num6 <= 180.0)
            {
                num6 -= 90.0;
                num6 = -num6;
            }
            else
            {
                // Raw angles below -90 map into -90 to -180, so southwest (-135) gives -135.
                num6 = -270.0 - num6;
            }
            if (num6 >= 360.0)
            {
                num6 -= 360.0;
            }
            else if (num6 <= -360.0)
            {
                num6 += 360.0;
            }
            return num6;
        }
        /// <summary>
        /// Reads the semi-major axis and inverse flattening that follow a marker in the WKT;
        /// without the marker the spheroid fields stay at zero.
        /// </summary>
        private void ParseSpheroid(string a)
        {
            int num = a.IndexOf(StringResourceDecoder.Decrypt("处歍儓乖呀焒嗁帘国者弶愢抦昨一檑樇戜帉蓜倮魠揔势", 58719));
            if (num < 0)
            {
                return;
            }
            try
            {
                // The value between the first and second commas after the marker is the semi-major
                // axis, and the value from there up to the next ']' is the inverse flattening, so
                // ",6378137.0,298.257223563]" gives f ≈ 0.0033528 and a semi-minor axis ≈
                // 6356752.31.
                num = a.IndexOf(',', num);
                int num2 = a.IndexOf(',', num + 1);
                string text = a.Substring(num + 1, num2 - num - 1);
                _semiMajorAxis = double.Parse(text, CultureInfo.InvariantCulture);
                num = num2;
                num2 = a.IndexOf(']', num + 1);
                string text2 = a.Substring(num + 1, num2 - num - 1);
                _flattening = 1.0 / double.Parse(text2, CultureInfo.InvariantCulture);
                // Any parse or substring error is swallowed, leaving whatever fields were assigned
                // before the failure.
                _semiMinorAxis = _semiMajorAxis * (1.0 - _flattening);
            }
            catch
            {
            }
        }
    }
}
