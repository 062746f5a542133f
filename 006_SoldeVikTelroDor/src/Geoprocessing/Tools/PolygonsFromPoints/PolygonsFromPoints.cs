/*
 * Collects points and builds one polygon from them. With a positive XY tolerance, AddGeometry
 * drops any point that the tolerance comparer matches to one already kept. CreateGeometry either
 * closes the kept points as an ordered ring or hands them to a cancellable polygonizer. It then
 * builds from the shared builder and resets it.
 */
using System;
using System.Linq;

using ArcGIS.Core.Geometry;

using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Geoprocessing.Tools.PolygonsFromPoints
{
    public class PolygonsFromPoints : ManyToOneConverter<MapPoint, Polygon>
    {
        private readonly bool                      _ordered;
        private readonly DistanceMapPointComparer  _spatialOrder;
        private readonly PolygonBuilderEx          _polygonBuilder;
        public PolygonsFromPoints(PolygonsFromPointsProps props, IGPCancelTracker tracker) : base(tracker)
        {
            _ordered = props.UseOrder;
            double tolerance = props.XYTolerance;
            // A zero or negative tolerance leaves _spatialOrder null, which turns off the
            // duplicate check in AddGeometry.
            if (tolerance > 0.0)
            {
                _spatialOrder = ToleranceComparerFactory.nze(tolerance);
            }
            _spatialReference = SpatialReferenceParser.ParseSpatialReference(props.SpatialReference, true);
            PolygonBuilderEx builder = new PolygonBuilderEx((SpatialReference)null);
            BuilderInit.nyg(builder, _spatialReference);
            BuilderHasZSetter.nre(builder, props.HasZ);
            BuilderHasMSetter.nri(builder, props.HasM);
            _polygonBuilder = builder;
        }
        protected override void AddGeometry(MapPoint point)
        {
            DistanceMapPointComparer sPoint = _spatialOrder;
            // Contains scans every kept point, so adding n points costs about n squared
            // comparisons.
            if (sPoint == null || !_geometries.Contains(point, _spatialOrder))
            {
                ListAppender.nzo(_geometries, point);
            }
        }
        protected override Polygon CreateGeometry()
        {
            int count = ListCounter2.nzq(_geometries);
            // No points yields null, not an empty polygon.
            if (count == 0)
            {
                return null;
            }

            if (_ordered)
            {
                // The first point is appended to the stored list to close the ring: A, B, C
                // becomes A, B, C, A. Lists of two or fewer points are not closed.
                if (ListCounter2.nzq(_geometries) > 2)
                {
                    ListAppender.nzo(_geometries, PointListGet.nzs(_geometries, 0));
                }
                PolylineSetter.nzu(_polygonBuilder, _geometries);
            }
            else
            {
                PointListClear.nzw(_geometries);
                FillOptions2 options = ara.ocx();
                HullParameterSetup.oaa(options, _spatialReference);
                using (SoldeVik.TelroDor.Internal.PolygonBuilder polygonizer = arb.ocz(new ProgressNotifier(CheckCancellation)))
                {
                    arc.odb(polygonizer, options);
                    ard.odd(polygonizer, _geometries);
                    Segment[] segments = GeometryPolygonizer.nqs(GeometryCloner.Clone<Polygon>(are.odf(polygonizer), true)).ToArray();
                    // Only a non-empty segment set is added as a part; otherwise the builder is
                    // built with no part added here.
                    if (segments.Length != 0)
                    {
                        BuilderAddPart.nrq(_polygonBuilder, segments);
                    }
                }
            }

            // The polygon is taken before the reset, so the returned value reflects this call's
            // segments only.
            Polygon polygon = PolygonBuilderBuilder.nxs(_polygonBuilder);
            BuilderReset.nro(_polygonBuilder);
            return polygon;
        }
    }
}
