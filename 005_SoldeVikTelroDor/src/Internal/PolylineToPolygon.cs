/*
 * Joins a sequence of polylines, in order, into one polygon. ApplyFilter hands the input to From,
 * which feeds every segment to a single PolygonBuilderEx and bridges each gap between one
 * polyline's last point and the next one's first point.
 */
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using System.Collections.Generic;
using System.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class PolylineToPolygon : GeometryCollectionBase<Polyline>
    {
        protected override GeometryType GeometryType => GeometryType.Polygon;
        protected override IEnumerable<Geometry> ApplyFilter(IEnumerable<Geometry> a)
        {
            return From(a);
        }

        protected override IEnumerable<Geometry> ProcessGeometries(IEnumerable<Geometry> a)
        {
            // The as cast yields null, rather than throwing, when the helper's result is not a
            // Polyline.
            return InstanceHolder161.eato(InstanceHolder26311.dtqm(InstanceHolder26211.dtqk(), a) as Polyline);
        }

        private IEnumerable<Geometry> From(IEnumerable<Geometry> a)
        {
            // Null or empty input yields one helper-made polygon instead, since the builder needs
            // a first element for its spatial reference.
            if (a == null ? true : !a.Any())
            {
                yield return InstanceHolder163.eats(GeometryType.Polygon, null, false, false);
                yield break;
            }
            var builder = new PolygonBuilderEx(a.First().SpatialReference);
            MapPoint previousEnd = null;
            foreach (Polyline polyline in a.OfType<Polyline>())
            {
                // previousEnd starts null, so the first polyline gets no bridge; each later one is
                // bridged from the prior end.
                if (previousEnd != null)
                {
                    var start = polyline.Points.First();
                    InstanceHolder33111.dtvs(builder, InstanceHolder36311.dtye(previousEnd, start, null), false);
                }
                foreach (var segment in polyline.Parts.SelectMany(segments => segments))
                    InstanceHolder33111.dtvs(builder, segment, false);
                previousEnd = polyline.Points.Last();
            }

            yield return builder.ToGeometry();
        }
    }
}
