/*
 * Breaks a multipart geometry into polylines where the direction changes between consecutive
 * segments. EnumerateSplits walks the segments in pairs and grows a group while each pair passes
 * the IsSameDirection.faao point test and then either counts as level under Slope3D or passes
 * HasSameDirection. When a pair fails, it yields a polyline built from the group. HasSameDirection
 * compares XY and, when Z is present, Z slopes, using a tolerance that depends on whether the
 * spatial reference is geographic. The group still open when the segments run out is yielded last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class DirectionChangeSplitter : PolylineSplitterBase
    {
        /// <summary>
        /// Read only at the grouping test, where ChangeDirectionMethod.Slope3D keeps a level pair
        /// in one group even when HasSameDirection fails.
        /// </summary>
        private readonly ChangeDirectionMethod changeDirectionMethod;

        public DirectionChangeSplitter(ChangeDirectionMethod method)
        {
            changeDirectionMethod = method;
        }

        public override IEnumerable<Geometry> 
            EnumerateSplits(
                Geometry       inputGeometry,
                ICancelTracker cancelTracker)
        {
            Multipart multipart = inputGeometry as Multipart;
            Segment[] segments = InstanceHolder224.GetSegments(multipart).ToArray();
            int segmentCount = segments.Length;
            SpatialReference spatialReference = InstanceHolder28411.dtsc(inputGeometry);
            bool hasZ = InstanceHolder29211.dtss(inputGeometry);
            bool hasM = InstanceHolder29711.dttc(inputGeometry);
            double zTolerance = InstanceHolder39211.duak(spatialReference);
            MapPointComparer pointComparer = SingletonHolder007.ehvg(true, false, spatialReference);

            // The method is an iterator, so nothing here runs until the caller first enumerates;
            // input with no segments then yields nothing.
            if (!segments.Any())
                yield break;

            // current trails next by one segment, and each pass decides whether next continues the
            // group holding current; a single segment skips the loop and reaches the final yield
            // as a one-segment polyline.
            Segment current = segments[0];
            List<Segment> group = SingletonHolder29312.dyeu();
            for (int index = 1; index < segmentCount; index++)
            {
                InstanceHolder36411.dtyg(group, current);
                Segment next = segments[index];

                // If the dttw point of next and the dtuc point of current fail the comparer's faao
                // test, the group closes at once with no slope test.
                if (!IsSameDirection.faao(pointComparer, InstanceHolder30711.dttw(next), InstanceHolder31011.dtuc(current)))
                {
                    yield return BuildPolylineFromSegments(group, spatialReference, hasZ, hasM);
                    SingletonHolder29512.dyey(group);
                }
                else
                {
                    // Level means no Z at all, or current's dttw Z and next's dtuc Z both within
                    // zTolerance of current's dtuc Z; e.g. with zTolerance 0.001, Z values 10.0,
                    // 10.0005 and 9.9998 count as level.
                    bool isLevel = !hasZ ||
                        (NearlyEqual(InstanceHolder40111.dubc(InstanceHolder31011.dtuc(current)), InstanceHolder40111.dubc(InstanceHolder30711.dttw(current)), zTolerance) &&
                         NearlyEqual(InstanceHolder40111.dubc(InstanceHolder31011.dtuc(current)), InstanceHolder40111.dubc(InstanceHolder31011.dtuc(next)), zTolerance));

                    // HasSameDirection receives next first and current second, so its dx1, dy1 and
                    // dz1 come from next.
                    if ((isLevel && changeDirectionMethod == ChangeDirectionMethod.Slope3D) ||
                        HasSameDirection(next, current, hasZ))
                    {
                        InstanceHolder36411.dtyg(group, current);
                    }
                    else
                    {
                        yield return BuildPolylineFromSegments(group, spatialReference, hasZ, hasM);
                        SingletonHolder29512.dyey(group);
                    }
                }

                current = next;
            }

            // The last segment is never added inside the loop, so it joins the open group here
            // before that group is yielded.
            InstanceHolder36411.dtyg(group, current);
            yield return BuildPolylineFromSegments(group, spatialReference, hasZ, hasM);
            SingletonHolder29512.dyey(group);
        }

        private Geometry 
            BuildPolylineFromPoints(
                IEnumerable<MapPoint> points,
                SpatialReference      spatialReference,
                bool                  isClosed,
                bool                  isMeasured)
        {
            PolylineBuilderEx polylineBuilderEx = new(spatialReference);
            InstanceHolder26411.dtqo(polylineBuilderEx, isClosed);
            InstanceHolder26511.dtqq(polylineBuilderEx, isMeasured);
            InstanceHolder229.eazi(polylineBuilderEx, points);
            return InstanceHolder26911.dtqy(polylineBuilderEx);
        }

        private Geometry BuildPolylineFromSegments(
            IEnumerable<Segment> segments,
            SpatialReference     spatialReference,
            bool                 isClosed,
            bool                 isMeasured)
        {
            PolylineBuilderEx polylineBuilderEx = new(spatialReference);
            InstanceHolder26411.dtqo(polylineBuilderEx, isClosed);
            InstanceHolder26511.dtqq(polylineBuilderEx, isMeasured);
            InstanceHolder36011.dtxy(polylineBuilderEx, segments);
            return InstanceHolder26911.dtqy(polylineBuilderEx);
        }

        /// <summary>
        /// Decides whether two segments run the same way, first by matching which of their X, Y and
        /// Z differences are exactly zero, then by comparing their duyw values within a tolerance.
        /// </summary>
        private static bool 
            HasSameDirection(
                Segment segment,
                Segment otherSegment,
                bool    hasZ)
        {
            SpatialReference spatialReference = InstanceHolder33011.dtvq(segment);

            double dx1 = InstanceHolder30811.GetX(InstanceHolder31011.dtuc(segment)) - InstanceHolder30811.GetX(InstanceHolder30711.dttw(segment));
            double dy1 = InstanceHolder30911.GetY(InstanceHolder31011.dtuc(segment)) - InstanceHolder30911.GetY(InstanceHolder30711.dttw(segment));
            double dx2 = InstanceHolder30811.GetX(InstanceHolder31011.dtuc(otherSegment)) - InstanceHolder30811.GetX(InstanceHolder30711.dttw(otherSegment));
            double dy2 = InstanceHolder30911.GetY(InstanceHolder31011.dtuc(otherSegment)) - InstanceHolder30911.GetY(InstanceHolder30711.dttw(otherSegment));

            // These are exact zero tests: X and Y differences of (0, 5) against (3, 5) return
            // false before any tolerance is used.
            if ((dx1 == 0.0) != (dx2 == 0.0) || (dy1 == 0.0) != (dy2 == 0.0))
                return false;

            bool sameSlope = true;
            double tolerance = 0.0002;
            if (hasZ)
            {
                double dz1 = InstanceHolder40111.dubc(InstanceHolder31011.dtuc(segment)) - InstanceHolder40111.dubc(InstanceHolder30711.dttw(segment));
                double dz2 = InstanceHolder40111.dubc(InstanceHolder31011.dtuc(otherSegment)) - InstanceHolder40111.dubc(InstanceHolder30711.dttw(otherSegment));

                if ((dz1 == 0.0) != (dz2 == 0.0))
                    return false;

                if (SelfHolder4152.IsGeographic(spatialReference))
                {
                    // double.Epsilon is the smallest positive double, so NearlyEqual then passes
                    // only exactly equal values, and this also applies to the XY test at the end.
                    tolerance = double.Epsilon;
                }
                else
                {
                    // The factor stays 1.0 when the segment has no spatial reference, when its
                    // unit is not a LinearUnit, or when any call in the try throws.
                    double zFactor = 1.0;
                    try
                    {
                        SpatialReference segmentReference = InstanceHolder33011.dtvq(segment);
                        Unit unit = segmentReference == null ? null : SpatialReferenceUnit.faag(segmentReference);
                        LinearUnit linearUnit = unit as LinearUnit;
                        zFactor = linearUnit == null ? 1.0 : LinearUnitFactor.faai(linearUnit);
                    }
                    catch
                    {
                    }

                    dz1 = SingletonHolder40111.dync(dz1 * zFactor, SelfHolder3872.dvmu(), spatialReference);
                    dz2 = SingletonHolder40111.dync(dz2 * zFactor, SelfHolder3872.dvmu(), spatialReference);
                }

                // When dz1 is zero, the check above forces dz2 to zero as well, so a flat pair
                // counts as the same slope without the duyw comparisons.
                sameSlope = dz1 == 0.0 ||
                    (NearlyEqual(SelfHolder2062.duyw(dz1, dx1), SelfHolder2062.duyw(dz2, dx2), tolerance) &&
                     NearlyEqual(SelfHolder2062.duyw(dz1, dy1), SelfHolder2062.duyw(dz2, dy2), tolerance));
            }

            if (!sameSlope)
                return false;

            // If dx1 or dy1 is zero here, the check at the top guarantees the matching dx2 or dy2
            // is also zero, so the result is true without comparing any values.
            if (dx1 == 0.0 || dy1 == 0.0)
                return true;

            return NearlyEqual(SelfHolder2062.duyw(dy1, dx1), SelfHolder2062.duyw(dy2, dx2), tolerance);
        }

        private static bool NearlyEqual(double dParam1, double dParam2, double num)
        {
            // The comparison is a strict less-than: with tolerance 0.0002, 0.5 and 0.50015 match,
            // but 0.5 and 0.5003 do not.
            return Math.Abs(dParam1 - dParam2) < num;
        }

        private static double 
            DotProductOfUnitVectors(
                double dParam1,
                double dParam2,
                double dParam3,
                double dParam4)
        {
            var      num = Hypotenuse(dParam1, dParam2);
            var      num2 = Hypotenuse(dParam3, dParam4);
            double   num3 = dParam1 / num;
            double   num4 = dParam2 / num;
            double   num5 = dParam3 / num2;
            double   num6 = dParam4 / num2;
            return num3 * num5 + num4 * num6;
        }

        private static double Hypotenuse(double dParam1, double dParam2)
        {
            double num1 = Math.Max(Math.Abs(dParam1), Math.Abs(dParam2));
            double num2 = Math.Min(Math.Abs(dParam1), Math.Abs(dParam2));
            return num1 * Math.Sqrt(1.0 + Math.Pow(num2 / num1, 2.0));
        }
    }
}
