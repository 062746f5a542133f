/*
 * Turns the collected polylines into polygons along one of two paths, chosen once in the
 * constructor from the props. The tolerance path hands all polylines to a cancellable polygonizer
 * and returns whatever polygons it yields. The chaining path joins the lines end to end in one
 * shared builder and returns exactly one polygon. The builder is created once and reset after each
 * chained build.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ArcGIS.Core.Geometry;

using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Geoprocessing.Tools.PolygonsFromPolylines
{
    public class PolygonsFromPolylines : ManyToManyConverter<Polyline, Polygon>
    {
        private readonly bool _addClosingPoint;
        private readonly bool _ordered;
        private readonly double _numBucketsDouble;
        private readonly PolygonBuilderEx _polygonBuilder;
        public PolygonsFromPolylines(PolygonsFromPolylinesProps props, IGPCancelTracker tracker) : base(tracker)
        {
            // True selects the tolerance-based polygonizer in CreateGeometries; false selects
            // end-to-end chaining.
            _addClosingPoint = props.UseAdvancedAlgorithm;
            _ordered = props.UseOrder;
            // Holds the XY tolerance, which only the polygonizer path reads.
            _numBucketsDouble = props.XYTolerance;
            _spatialReference = SpatialReferenceParser.ParseSpatialReference(props.SpatialReference, false);
            // The builder starts with no spatial reference and then gets the resolved one plus the
            // Z and M flags, so every chained segment shares those settings.
            PolygonBuilderEx builder = new PolygonBuilderEx((SpatialReference)null);
            BuilderInit.nyg(builder, _spatialReference);
            BuilderHasZSetter.nre(builder, props.HasZ);
            BuilderHasMSetter.nri(builder, props.HasM);
            _polygonBuilder = builder;
        }
        protected override Polygon[] CreateGeometries()
        {
            int count = _geometries.Count;
            // No input gives an empty array rather than an empty polygon.
            if (count == 0)
            {
                return Array.Empty<Polygon>();
            }
            List<Polygon> polygons = PolygonListFactory.oba();

            if (_addClosingPoint)
            {
                // CheckCancellation is passed to the polygonizer through the progress notifier,
                // and the using block disposes the polygonizer on both success and exception.
                using (PolylinePolygonBuilder polygonizer = aqd.obc(new ProgressNotifier(CheckCancellation)))
                {
                    ToleranceOptions options = aqe.obe();
                    HullParameterSetup.oaa(options, _spatialReference);
                    aqf.obg(options, _numBucketsDouble);
                    aqg.obi(polygonizer, options);
                    aqh.obl(polygonizer, _geometries);
                    IEnumerable<Polygon> result = aqi.obn(polygonizer);
                    polygons.AddRange(result);
                }
                return polygons.ToArray();
            }

            List<Polyline> polylines = _geometries;
            if (!_ordered)
            {
                polylines = aqk.obr(SpatialReferenceProvider.GetConfiguredContext(), polylines).ToList();
            }

            // Stays null only before the first polyline, so the first line gets no connector.
            MapPoint lastPoint = null;
            foreach (Polyline polyline in polylines)
            {
                // A straight connector bridges each gap. For A (p1 to p2) then B (p3 to p4), the
                // builder receives p1-p2, then p2-p3, then p3-p4.
                if (lastPoint != null)
                {
                    MapPoint firstPoint = PolygonPointsReader.ntg(polyline).First();
                    LineSegment connector = aqo.obz(lastPoint, firstPoint, null);
                    aqp.ocb(_polygonBuilder, connector, false);
                }
                ReadOnlyPartCollection parts = GeometryPartsAccessor.nqw(polyline);
                // Segments from every part are added in part order, so a multipart polyline is
                // flattened into the same chain.
                foreach (Segment segment in parts.SelectMany<ReadOnlySegmentCollection, Segment>(part => part))
                {
                    aqp.ocb(_polygonBuilder, segment, false);
                }
                lastPoint = PolygonPointsReader.ntg(polyline).Last();
            }
            // The chained segments become one polygon, and the builder is reset so the next call
            // starts empty.
            PolygonListAppender.och(polygons, PolygonBuilderBuilder.nxs(_polygonBuilder));
            BuilderReset.nro(_polygonBuilder);
            return polygons.ToArray();
        }
    }
}
