/*
 * Computes distances and nearest points between measured shapes, using either plain coordinates or
 * spheroid parameters read from a spatial reference's text. The constructor stores the spatial
 * reference and decides whether point coordinates get converted. It also parses the semi-major
 * axis and inverse flattening, from which the semi-minor axis and mean radius follow, and every
 * ellipsoidal formula here depends on those fields. ConvertGeometry wraps ArcGIS geometries into
 * ShapeMeasure objects, which MeasureGeometry, MeasureDistance and the segment methods then
 * consume. Nearest points found along segments are often written back into the passed measures, so
 * callers read results from both the return value and their arguments.
 */
using ArcGIS.Core.Geometry;

using System.Collections.Generic;
using System.Linq;

namespace SoldeVik.TelroDor.Internal
{
    public sealed class GeodesicSolver
    {
        /// <summary>
        /// The pi/180 factor; the conversion methods below repeat it as a literal rather than
        /// reading this constant.
        /// </summary>
        private const double DegreesToRadians = 0.017453292519943295;

        private readonly SpatialReference spatialReference;

        private readonly SpatialReference sourceSpatialReference;

        private readonly bool useGeographicProjection;

        /// <summary>
        /// Set once in the constructor as (2a + b) / 3 from the parsed axes and used as the sphere
        /// radius by the spherical and haversine formulas; it stays zero when the spatial reference
        /// is null or wku yields null.
        /// </summary>
        private readonly double meanRadius;

        /// <summary>
        /// Semi-major axis, semi-minor axis and flattening are written only by ParseSpheroid and
        /// stay zero when no spheroid text is found; semiMinorAxis is derived as a * (1 - f) rather
        /// than parsed.
        /// </summary>
        private double semiMajorAxis;

        private double semiMinorAxis;

        private double flattening;

        private readonly bool isInverse;

        private bool isInitialized;

        public bool IsInverse
        {
            get
            {
                return isInverse;
            }
        }

        public bool IsInitialized
        {
            get
            {
                return isInitialized;
            }
            set
            {
                isInitialized = value;
            }
        }

        /// <summary>
        /// Both spatial reference fields receive the same instance. Coordinate conversion is
        /// switched on only for inverse solvers whose reference passes SingletonHolder0053.utt. The
        /// spheroid is parsed only when the reference and its wku result are non-null; otherwise
        /// the axis, flattening and radius fields keep their zero defaults.
        /// </summary>
        public GeodesicSolver(SpatialReference spatialReference, bool isInverse)
        {
            this.spatialReference = spatialReference;
            sourceSpatialReference = spatialReference;
            useGeographicProjection = isInverse && SingletonHolder0053.utt(spatialReference);
            this.isInverse = isInverse;
            if (spatialReference != null && SingletonHolder0244.wku(spatialReference) != null)
            {
                ParseSpheroid(SingletonHolder0254.wkw(this.spatialReference));
                // Example: a = 6378137 and inverse flattening 298.257223563 give b ≈ 6356752.314
                // and a mean radius of (12756274 + 6356752.314) / 3 ≈ 6371008.771.
                meanRadius = (2.0 * semiMajorAxis + semiMinorAxis) / 3.0;
            }
        }

        /// <summary>
        /// Dispatches on the geometry type read from the target through cjn.roc and passes origin,
        /// this solver and the target, cast to the matching measure subclass, to a per-type
        /// routine; types other than point, multipoint, polyline and polygon yield 0.0.
        /// </summary>
        public double MeasureGeometry(ShapeMeasure origin, ShapeMeasure target)
        {
            switch (SingletonHolder166.ozh(cjn.roc(target)))
            {
                case GeometryType.Point:
                    return SingletonHolder0274.Invoke(origin, this, target);
                case GeometryType.Multipoint:
                    return SingletonHolder0284.wlc(origin, this, target as MultipointMeasure);
                case GeometryType.Polyline:
                    return cje.rnk(origin, this, target as PolylineMeasure);
                case GeometryType.Polygon:
                    return SingletonHolder0294.Invoke(origin, this, target as PolygonMeasure);
                default:
                    return 0.0;
            }
        }

        /// <summary>
        /// Flattens every segment of both shapes' parts into two lists and hands them to one of
        /// three routines. When SingletonHolder0314.wli holds, the ellipsoid routine wlm also
        /// receives the axes, flattening and mean radius; otherwise wlk or wlo works on the
        /// segments alone. Only the branch where SingletonHolder0304.wlg holds copies the nearest
        /// coordinates back into first and second, so in the other branch both measures keep their
        /// coordinates.
        /// </summary>
        public double ComputeSegmentIntersection(ShapeMeasure first, ShapeMeasure second)
        {
            double value = 0.0;
            List<Segment> list = GeometryPartsAccessor.nqw(cjn.roc(first) as Multipart).SelectMany((ReadOnlySegmentCollection part) => part).ToList();
            List<Segment> list2 = GeometryPartsAccessor.nqw(cjn.roc(second) as Multipart).SelectMany((ReadOnlySegmentCollection part) => part).ToList();
            Coordinate2D firstNearest = default(Coordinate2D);
            Coordinate2D secondNearest = default(Coordinate2D);
            // The index holders start as null here, unlike ComputeNearestPoints, which seeds them
            // with -1 before calling the same wlk routine.
            int? firstIndex = null;
            int? secondIndex = null;
            if (SingletonHolder0304.wlg(this))
            {
                value = (SingletonHolder0314.wli(this) ? SingletonHolder0334.wlm(list, list2, ref firstNearest, ref secondNearest, semiMajorAxis, semiMinorAxis, flattening, meanRadius) : SingletonHolder0324.wlk(list, list2, ref firstNearest, ref secondNearest, ref firstIndex, ref secondIndex));
                cjh.rnq(first, firstNearest.X);
                cji.rns(first, firstNearest.Y);
                cjh.rnq(second, secondNearest.X);
                cji.rns(second, secondNearest.Y);
            }
            else
            {
                value = (SingletonHolder0314.wli(this) ? SingletonHolder0334.wlm(list, list2, ref firstNearest, ref secondNearest, semiMajorAxis, semiMinorAxis, flattening, meanRadius) : SingletonHolder0344.wlo(list, list2, ref firstIndex, ref secondIndex));
            }
            return value;
        }

        /// <summary>
        /// Static variant that always uses the wlk routine with no spheroid parameters and reports
        /// both segment indexes and nearest coordinates. The indexes go out through the ref
        /// parameters after ryv turns the nullable values into ints, and the coordinates are
        /// written into first and second.
        /// </summary>
        public static double ComputeNearestPoints(ShapeMeasure first, ShapeMeasure second, ref int firstSegmentIndex, ref int secondSegmentIndex)
        {
            List<Segment> firstSegments = GeometryPartsAccessor.nqw(cjn.roc(first) as Multipart).SelectMany((ReadOnlySegmentCollection part) => part).ToList();
            List<Segment> secondSegments = GeometryPartsAccessor.nqw(cjn.roc(second) as Multipart).SelectMany((ReadOnlySegmentCollection part) => part).ToList();
            Coordinate2D firstNearest = default(Coordinate2D);
            Coordinate2D secondNearest = default(Coordinate2D);
            int? firstIndex = -1;
            int? secondIndex = -1;
            double result = SingletonHolder0324.wlk(firstSegments, secondSegments, ref firstNearest, ref secondNearest, ref firstIndex, ref secondIndex);
            firstSegmentIndex = SingletonHolder1232.ryv(ref firstIndex);
            secondSegmentIndex = SingletonHolder1232.ryv(ref secondIndex);
            cjh.rnq(first, firstNearest.X);
            cji.rns(first, firstNearest.Y);
            cjh.rnq(second, secondNearest.X);
            cji.rns(second, secondNearest.Y);
            return result;
        }

        /// <summary>
        /// Averages the two measures' X and Y values, as read by cjf.rnm and cjg.rno, into a new
        /// measure, a straight midpoint in coordinate space; e.g. (0, 10) and (4, 2) give (2, 6).
        /// ComputeGeodesicPoint narrows its search interval with it.
        /// </summary>
        private ShapeMeasure ComputeMidpoint(ShapeMeasure first, ShapeMeasure second)
        {
            ShapeMeasure midpoint = cjq.roi();
            cjh.rnq(midpoint, (cjf.rnm(first) + cjf.rnm(second)) / 2.0);
            cji.rns(midpoint, (cjg.rno(first) + cjg.rno(second)) / 2.0);
            return midpoint;
        }

        /// <summary>
        /// Walks the polyline vertex by vertex: the first vertex is read from segment 0 through
        /// EndPointAccessor.ntu, then each segment's end point closes a pair that goes with the
        /// point measure to SingletonHolder0364.wls. A later segment replaces the best result only
        /// when strictly closer, so ties keep the earlier nearest coordinates, and nearestX and
        /// nearestY stay as the caller passed them unless some distance falls below
        /// double.MaxValue.
        /// </summary>
        public double FindNearestDistance(MapPoint point, Geometry geometry, ref double nearestX, ref double nearestY)
        {
            double closestX = 0.0;
            double closestY = 0.0;
            // The query point is converted once here, while the vertices go to wls as read from
            // the segments.
            ShapeMeasure measure = CreatePointMeasure(point);
            Polyline polyline = geometry as Polyline;
            double result = double.MaxValue;
            List<Segment> segments = GeometryPartsAccessor.nqw(polyline).SelectMany((ReadOnlySegmentCollection part) => part).ToList();
            double startX = PointXReader.nuo(EndPointAccessor.ntu(SegmentListIndexer.nwe(segments, 0)));
            double startY = PointYReader.nuq(EndPointAccessor.ntu(SegmentListIndexer.nwe(segments, 0)));
            for (int i = 0; i < ListCounter.nwa(segments); i++)
            {
                Segment segment = SegmentListIndexer.nwe(segments, i);
                double endX = PointXReader.nuo(SegmentEndPointReader.ntw(segment));
                double endY = PointYReader.nuq(SegmentEndPointReader.ntw(segment));
                double distance = SingletonHolder0364.wls(this, measure, startX, startY, endX, endY, ref closestX, ref closestY);
                if (distance < result)
                {
                    result = distance;
                    nearestX = closestX;
                    nearestY = closestY;
                }
                // The current end becomes the next pair's start; a segment's own start point is
                // read only for segment 0.
                startX = endX;
                startY = endY;
            }
            return result;
        }

        /// <summary>
        /// Searches the segment from start to end for the point nearest origin by repeatedly
        /// halving the interval at coordinate midpoints and comparing the SingletonHolder0394.wly
        /// distances at start, middle and end. It returns the distance found, with its location in
        /// nearestX and nearestY. When the solver converts coordinates, both endpoints are
        /// converted first, so the returned location is in converted coordinates.
        /// </summary>
        public double ComputeGeodesicPoint(ShapeMeasure origin, double startX, double startY, double endX, double endY, out double nearestX, out double nearestY)
        {
            if (useGeographicProjection)
            {
                ShapeMeasure projectedStart = CreatePointMeasure(startX, startY);
                startX = cjf.rnm(projectedStart);
                startY = cjg.rno(projectedStart);
                ShapeMeasure projectedEnd = CreatePointMeasure(endX, endY);
                endX = cjf.rnm(projectedEnd);
                endY = cjg.rno(projectedEnd);
            }
            ShapeMeasure start = cjq.roi();
            cjh.rnq(start, startX);
            cji.rns(start, startY);
            ShapeMeasure end = cjq.roi();
            cjh.rnq(end, endX);
            cji.rns(end, endY);
            ShapeMeasure middle = ComputeMidpoint(start, end);
            double startDistance = SingletonHolder0394.wly(this, origin, start);
            double endDistance = SingletonHolder0394.wly(this, origin, end);
            double middleDistance = SingletonHolder0394.wly(this, origin, middle);
            // Stops once the middle distance is within a relative 1e-5 of the start distance; e.g.
            // start 100.0005 and middle 100 differ by 5e-6 of the middle, so the loop ends and the
            // middle is returned.
            while (AbsoluteValueHelper.Abs(middleDistance - startDistance) / middleDistance > 1E-05)
            {
                // Distance rising from start through middle to end puts the minimum in the start
                // half, so the end moves to the middle; the next branch mirrors this for distance
                // falling toward the end.
                if (startDistance <= middleDistance && middleDistance <= endDistance)
                {
                    end = middle;
                    endDistance = middleDistance;
                    middle = ComputeMidpoint(start, end);
                    middleDistance = SingletonHolder0394.wly(this, origin, middle);
                }
                else if (endDistance <= middleDistance && middleDistance <= startDistance)
                {
                    start = middle;
                    startDistance = middleDistance;
                    middle = ComputeMidpoint(start, end);
                    middleDistance = SingletonHolder0394.wly(this, origin, middle);
                }
                else
                {
                    // Neither monotonic order holds, so the middle is a peak or a dip. With the
                    // middle largest and the start at or below the end, the start is returned at
                    // once; the next test returns the end for the mirrored order.
                    if (startDistance <= endDistance && endDistance <= middleDistance)
                    {
                        nearestX = cjf.rnm(start);
                        nearestY = cjg.rno(start);
                        return startDistance;
                    }
                    if (endDistance <= startDistance && startDistance <= middleDistance)
                    {
                        nearestX = cjf.rnm(end);
                        nearestY = cjg.rno(end);
                        return endDistance;
                    }
                    // Reaching here the middle lies below both endpoints, so the quarter points
                    // decide: a first quarter at or below the middle keeps the start half, else a
                    // third quarter at or below it keeps the end half, else the interval shrinks
                    // to the span between the two quarter points.
                    ShapeMeasure firstQuarter = ComputeMidpoint(start, middle);
                    ShapeMeasure thirdQuarter = ComputeMidpoint(end, middle);
                    double firstQuarterDistance = SingletonHolder0394.wly(this, origin, firstQuarter);
                    double thirdQuarterDistance = SingletonHolder0394.wly(this, origin, thirdQuarter);
                    if (firstQuarterDistance <= middleDistance)
                    {
                        end = middle;
                        endDistance = middleDistance;
                        middle = ComputeMidpoint(start, end);
                        middleDistance = SingletonHolder0394.wly(this, origin, middle);
                    }
                    else if (thirdQuarterDistance <= middleDistance)
                    {
                        start = middle;
                        startDistance = middleDistance;
                        middle = ComputeMidpoint(start, end);
                        middleDistance = SingletonHolder0394.wly(this, origin, middle);
                    }
                    else
                    {
                        // In this branch startDistance and endDistance keep their earlier values;
                        // only middleDistance is recomputed for the new interval.
                        start = firstQuarter;
                        end = thirdQuarter;
                        middle = ComputeMidpoint(start, end);
                        middleDistance = SingletonHolder0394.wly(this, origin, middle);
                    }
                }
            }
            nearestX = cjf.rnm(middle);
            nearestY = cjg.rno(middle);
            return middleDistance;
        }

        /// <summary>
        /// When project is true the geometry first goes through SingletonHolder0404.wma with the
        /// configured context and this solver's spatial reference, then it is wrapped by type;
        /// unsupported types return null. Points can be converted a second time inside
        /// CreatePointMeasure.
        /// </summary>
        public ShapeMeasure ConvertGeometry(Geometry geometry, bool project)
        {
            if (project)
            {
                geometry = SingletonHolder0404.wma(SpatialReferenceProvider.GetConfiguredContext(), geometry, spatialReference);
            }
            switch (SingletonHolder166.ozh(geometry))
            {
                case GeometryType.Point:
                    return CreatePointMeasure(geometry as MapPoint);
                case GeometryType.Multipoint:
                    return CreateMultipointMeasure(geometry);
                case GeometryType.Polyline:
                    return CreatePolylineMeasure(geometry);
                case GeometryType.Polygon:
                    return CreatePolygonMeasure(geometry);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Copies the point's X and Y into a new measure and attaches the point itself through
        /// cjr.rok. With conversion on, the point first goes through wma toward the reference from
        /// SingletonHolder0444.wmi, so the copied coordinates and the attached point are the
        /// converted ones.
        /// </summary>
        private ShapeMeasure CreatePointMeasure(MapPoint point)
        {
            if (useGeographicProjection)
            {
                point = SingletonHolder0404.wma(SpatialReferenceProvider.GetConfiguredContext(), point, SingletonHolder0444.wmi(spatialReference)) as MapPoint;
            }
            ShapeMeasure measure = cjq.roi();
            cjh.rnq(measure, PointXReader.nuo(point));
            cji.rns(measure, PointYReader.nuq(point));
            cjr.rok(measure, point);
            return measure;
        }

        /// <summary>
        /// Coordinate-only overload used for segment endpoints: it builds a MapPoint, with a null
        /// spatial reference argument, only when conversion is on, and attaches no geometry to the
        /// result.
        /// </summary>
        private ShapeMeasure CreatePointMeasure(double x, double y)
        {
            if (useGeographicProjection)
            {
                MapPoint mapPoint = MapPointFactory.ogb(x, y, null);
                mapPoint = SingletonHolder0404.wma(SpatialReferenceProvider.GetConfiguredContext(), mapPoint, SingletonHolder0444.wmi(spatialReference)) as MapPoint;
                x = PointXReader.nuo(mapPoint);
                y = PointYReader.nuq(mapPoint);
            }
            ShapeMeasure measure = cjq.roi();
            cjh.rnq(measure, x);
            cji.rns(measure, y);
            return measure;
        }

        /// <summary>
        /// The multipoint, polyline and polygon wrappers only attach the geometry to a fresh
        /// measure of the matching subclass; unlike points, no coordinates are copied.
        /// </summary>
        private ShapeMeasure CreateMultipointMeasure(Geometry geometry)
        {
            MultipointMeasure measure = SingletonHolder0082.rpz();
            cjr.rok(measure, geometry);
            return measure;
        }

        private ShapeMeasure CreatePolylineMeasure(Geometry geometry)
        {
            PolylineMeasure measure = SingletonHolder0454.Invoke();
            cjr.rok(measure, geometry);
            return measure;
        }

        private ShapeMeasure CreatePolygonMeasure(Geometry geometry)
        {
            PolygonMeasure measure = SingletonHolder0464.wmm();
            cjr.rok(measure, geometry);
            return measure;
        }

        /// <summary>
        /// When SingletonHolder0314.wli holds, the coordinates go to wmo in Y, X, Y, X order,
        /// matching the latitude-first parameters of ComputeSphericalDistance; otherwise the
        /// squared coordinate differences are summed and passed to rsj, e.g. (0, 0) to (3, 4) gives
        /// rsj(25).
        /// </summary>
        public double MeasureDistance(ShapeMeasure first, ShapeMeasure second)
        {
            if (SingletonHolder0314.wli(this))
            {
                return SingletonHolder0474.wmo(this, cjg.rno(first), cjf.rnm(first), cjg.rno(second), cjf.rnm(second));
            }
            double deltaX = cjf.rnm(second) - cjf.rnm(first);
            double deltaY = cjg.rno(second) - cjg.rno(first);
            return SingletonHolder0392.rsj(deltaX * deltaX + deltaY * deltaY);
        }

        /// <summary>
        /// Takes latitude before longitude, in degrees, and scales by meanRadius with a flattening
        /// correction. The S and C terms, built from the half latitude difference, half longitude
        /// difference and mean latitude, give the angle omega through nvc. Then h1 and h2 adjust
        /// the spherical length 2 * omega * meanRadius by terms proportional to flattening. With no
        /// parsed spheroid the mean radius is zero, so the result is zero for finite terms.
        /// </summary>
        public double ComputeSphericalDistance(double latitude1, double longitude1, double latitude2, double longitude2)
        {
            longitude1 *= 0.017453292519943295;
            latitude1 *= -0.017453292519943295;
            longitude2 *= 0.017453292519943295;
            latitude2 *= -0.017453292519943295;
            double meanLatitude = (latitude1 + latitude2) / 2.0;
            double halfLatitudeDifference = (latitude1 - latitude2) / 2.0;
            double halfLongitudeDifference = (longitude1 - longitude2) / 2.0;
            double sinG = SingletonHolder0222.rrb(halfLatitudeDifference);
            double sinSquaredG = sinG * sinG;
            double cosSquaredG = 1.0 - sinSquaredG;
            double sinL = SingletonHolder0222.rrb(halfLongitudeDifference);
            double sinSquaredL = sinL * sinL;
            double cosSquaredL = 1.0 - sinSquaredL;
            double sinF = SingletonHolder0222.rrb(meanLatitude);
            double sinSquaredF = sinF * sinF;
            double cosSquaredF = 1.0 - sinSquaredF;
            double s = sinSquaredG * cosSquaredL + cosSquaredF * sinSquaredL;
            double c = cosSquaredG * cosSquaredL + sinSquaredF * sinSquaredL;
            double sqrtS = SingletonHolder0392.rsj(s);
            double sqrtC = SingletonHolder0392.rsj(c);
            double omega = CoordinateScaler.nvc(sqrtS, sqrtC);
            double tripleR = 3.0 * sqrtS * sqrtC / omega;
            double h1 = (tripleR - 1.0) / (2.0 * c);
            double h2 = (tripleR + 1.0) / (2.0 * s);
            return 2.0 * omega * meanRadius * (1.0 + flattening * h1 * sinSquaredF * cosSquaredG - flattening * h2 * cosSquaredF * sinSquaredG);
        }

        /// <summary>
        /// Parameters come longitude first, unlike ComputeSphericalDistance. Converts all four
        /// values to radians, forms the haversine term a from the half latitude and half longitude
        /// differences weighted by the rrd product at both latitudes, and scales the central angle
        /// 2 * wmq(rsj(a)) by meanRadius, so flattening plays no part here.
        /// </summary>
        private double ComputeHaversineDistance(double longitude1, double latitude1, double longitude2, double latitude2)
        {
            latitude1 *= 0.017453292519943295;
            longitude1 *= 0.017453292519943295;
            latitude2 *= 0.017453292519943295;
            longitude2 *= 0.017453292519943295;
            double deltaLongitude = AbsoluteValueHelper.Abs(longitude2 - longitude1);
            double sinHalfLatitude = SingletonHolder0222.rrb(AbsoluteValueHelper.Abs(latitude2 - latitude1) / 2.0);
            double sinHalfLongitude = SingletonHolder0222.rrb(deltaLongitude / 2.0);
            double a = sinHalfLatitude * sinHalfLatitude + SingletonHolder0232.rrd(latitude1) * SingletonHolder0232.rrd(latitude2) * sinHalfLongitude * sinHalfLongitude;
            double centralAngle = 2.0 * SingletonHolder0484.wmq(SingletonHolder0392.rsj(a));
            return meanRadius * centralAngle;
        }

        /// <summary>
        /// Longitude-first iterative ellipsoid distance. Reduced latitudes come from (1 - f) times
        /// the wms value of each latitude. Then lambda, starting from the longitude difference, is
        /// refined until its relative change is at most 1e-9. A series in u squared finally turns
        /// the angle sigma into a length along the semi-minor axis.
        /// </summary>
        private double ComputeVincentyDistance(double longitude1, double latitude1, double longitude2, double latitude2)
        {
            latitude1 *= 0.017453292519943295;
            longitude1 *= 0.017453292519943295;
            latitude2 *= 0.017453292519943295;
            longitude2 *= 0.017453292519943295;
            double reducedLatitude1 = SingletonHolder0382.rsh((1.0 - flattening) * SingletonHolder0494.wms(latitude1));
            double reducedLatitude2 = SingletonHolder0382.rsh((1.0 - flattening) * SingletonHolder0494.wms(latitude2));
            double sinU1 = SingletonHolder0222.rrb(reducedLatitude1);
            double cosU1 = SingletonHolder0232.rrd(reducedLatitude1);
            double sinU2 = SingletonHolder0222.rrb(reducedLatitude2);
            double cosU2 = SingletonHolder0232.rrd(reducedLatitude2);
            double deltaLongitude = longitude2 - longitude1;
            double lambda = deltaLongitude;
            double previousLambda = 0.0;
            double sinSigma = 0.0;
            double cosSigma = 0.0;
            double sigma = 0.0;
            double cosSquaredAlpha = 0.0;
            double cos2SigmaM = 0.0;
            // Caps refinement at 100 passes; a break leaves the count above zero, while running
            // out drives it to zero, which the check after the loop tests.
            int iterations = 100;
            do
            {
                double sinLambda = SingletonHolder0222.rrb(lambda);
                double cosLambda = SingletonHolder0232.rrd(lambda);
                double crossTerm = cosU2 * sinLambda;
                double dotTerm = cosU1 * sinU2 - sinU1 * cosU2 * cosLambda;
                sinSigma = SingletonHolder0392.rsj(crossTerm * crossTerm + dotTerm * dotTerm);
                // A zero sinSigma means the two points coincide, so the distance is zero without
                // further work.
                if (sinSigma == 0.0)
                {
                    return 0.0;
                }
                cosSigma = sinU1 * sinU2 + cosU1 * cosU2 * cosLambda;
                sigma = CoordinateScaler.nvc(sinSigma, cosSigma);
                double sinAlpha = cosU1 * cosU2 * sinLambda / sinSigma;
                cosSquaredAlpha = 1.0 - sinAlpha * sinAlpha;
                cos2SigmaM = cosSigma - 2.0 * sinU1 * sinU2 / cosSquaredAlpha;
                double c = flattening / 16.0 * cosSquaredAlpha * (4.0 + flattening * (4.0 - 3.0 * cosSquaredAlpha));
                previousLambda = lambda;
                lambda = deltaLongitude + (1.0 - c) * flattening * sinAlpha * (sigma + c * sinSigma * (cos2SigmaM + c * cosSigma * (-1.0 + 2.0 * cos2SigmaM * cos2SigmaM)));
                // A lambda beyond pi, like running out of passes, hands the four coordinates, each
                // passed back through wmu, to wmw instead, in latitude-before-longitude order.
                if (AbsoluteValueHelper.Abs(lambda) > 3.141592653589793)
                {
                    return SingletonHolder0514.wmw(this, SingletonHolder0504.wmu(latitude1), SingletonHolder0504.wmu(longitude1), SingletonHolder0504.wmu(latitude2), SingletonHolder0504.wmu(longitude2));
                }
                if (!(AbsoluteValueHelper.Abs((lambda - previousLambda) / lambda) > 1E-09))
                {
                    break;
                }
            }
            while (--iterations > 0);
            if (iterations == 0)
            {
                return SingletonHolder0514.wmw(this, SingletonHolder0504.wmu(latitude1), SingletonHolder0504.wmu(longitude1), SingletonHolder0504.wmu(latitude2), SingletonHolder0504.wmu(longitude2));
            }
            // u squared is cos²α (a² − b²) / b²; coefficients A and B feed the correction
            // deltaSigma, and the length is b * A * (sigma − deltaSigma).
            double semiMinorSquared = semiMinorAxis * semiMinorAxis;
            double uSquared = cosSquaredAlpha * (semiMajorAxis * semiMajorAxis - semiMinorSquared) / semiMinorSquared;
            double coefficientA = 1.0 + uSquared / 16384.0 * (4096.0 + uSquared * (-768.0 + uSquared * (320.0 - 175.0 * uSquared)));
            double coefficientB = uSquared / 1024.0 * (256.0 + uSquared * (-128.0 + uSquared * (74.0 - 47.0 * uSquared)));
            double deltaSigma = coefficientB * sinSigma * (cos2SigmaM + 0.25 * coefficientB * (cosSigma * (-1.0 + 2.0 * cos2SigmaM * cos2SigmaM) - 0.16666666666666666 * coefficientB * cos2SigmaM * (-3.0 + 4.0 * sinSigma * sinSigma) * (-3.0 + 4.0 * cos2SigmaM * cos2SigmaM)));
            return semiMinorAxis * coefficientA * (sigma - deltaSigma);
        }

        /// <summary>
        /// Static and independent of the spheroid: X is taken as longitude and Y as latitude, both
        /// in degrees. The angle from nvc over the two bearing terms, passed through wmu, is then
        /// remapped by range.
        /// </summary>
        public static double ComputeBearing(MapPoint from, MapPoint to)
        {
            double x1 = PointXReader.nuo(from);
            double y1 = PointYReader.nuq(from);
            double x2 = PointXReader.nuo(to);
            double y2 = PointYReader.nuq(to);
            double longitude1 = 0.017453292519943295 * x1;
            double longitude2 = 0.017453292519943295 * x2;
            double latitude1 = 0.017453292519943295 * y1;
            double latitude2 = 0.017453292519943295 * y2;
            double bearing = SingletonHolder0504.wmu(CoordinateScaler.nvc(SingletonHolder0232.rrd(latitude1) * SingletonHolder0222.rrb(latitude2) - SingletonHolder0222.rrb(latitude1) * SingletonHolder0232.rrd(latitude2) * SingletonHolder0232.rrd(longitude2 - longitude1), SingletonHolder0222.rrb(longitude2 - longitude1) * SingletonHolder0232.rrd(latitude2)));
            // Values from -90 to 90 become 90 minus the value, e.g. 30 gives 60 and -60 gives 150,
            // and exactly 90 matches here first and gives 0. Values above 90 up to 180 also end as
            // 90 minus the value, e.g. 120 gives -30. Anything else becomes -270 minus the value,
            // e.g. -120 gives -150.
            if (bearing <= 90.0 && bearing >= -90.0)
            {
                bearing = 90.0 - bearing;
            }
            else if (bearing >= 90.0 && bearing <= 180.0)
            {
                bearing -= 90.0;
                bearing = -bearing;
            }
            else
            {
                bearing = -270.0 - bearing;
            }
            // A single 360 wrap applies only when the remapped value reaches 360 or -360.
            if (bearing >= 360.0)
            {
                bearing -= 360.0;
            }
            else if (bearing <= -360.0)
            {
                bearing += 360.0;
            }
            return bearing;
        }

        /// <summary>
        /// Locates the decoded marker in the spheroid text and reads the two numbers after it,
        /// parsing both with the argument from SingletonHolder241.pfb. A missing marker returns
        /// without touching the fields, and any exception is swallowed, keeping whatever was
        /// assigned before it.
        /// </summary>
        private void ParseSpheroid(string wkt)
        {
            int index = SharedInstanceHolder260.tyz(wkt, StringDecoder.Decode("", 58028));
            if (index < 0)
            {
                return;
            }
            try
            {
                // The semi-major axis is the field between the first and second comma after the
                // marker, and the inverse flattening runs from there to the next ']'; e.g. text
                // continuing ["Name",6378137.0,298.257223563] yields 6378137.0 and 298.257223563.
                index = SingletonHolder0524.wmy(wkt, ',', index);
                int nextIndex = SingletonHolder0524.wmy(wkt, ',', index + 1);
                string semiMajorText = ahl.njt(wkt, index + 1, nextIndex - index - 1);
                semiMajorAxis = SingletonHolder0534.wna(semiMajorText, SingletonHolder241.pfb());
                index = nextIndex;
                nextIndex = SingletonHolder0524.wmy(wkt, ']', index + 1);
                string inverseFlatteningText = ahl.njt(wkt, index + 1, nextIndex - index - 1);
                // Flattening is the reciprocal of the parsed value, so 298.257223563 gives f ≈
                // 0.0033528; a parsed zero gives an infinite flattening rather than an exception.
                flattening = 1.0 / SingletonHolder0534.wna(inverseFlatteningText, SingletonHolder241.pfb());
                semiMinorAxis = semiMajorAxis * (1.0 - flattening);
            }
            catch
            {
            }
        }
    }
}
