/*
 * Collects input geometries, preparing lines and polygons first, and keeps a running union of
 * their extents. When the result is built, that extent and the collected geometries go to a
 * PolygonResultBuffer, which was configured once in the constructor from the props. The buffer
 * yields the hull polygon, or null if it does not accept the geometries. Reset empties both the
 * extent and the buffer so the instance can be reused.
 */
using System;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Geoprocessing.Tools.ConcaveHull
{
    public class ConcaveHull : ManyToOneConverter<Geometry, Polygon>
    {
        private readonly PolygonResultBuffer m_MultiPatchConcaveHull;
        private readonly EnvelopeBuilderEx m_EnvelopeBuilderEx = new EnvelopeBuilderEx((SpatialReference)null);

        public ConcaveHull(ConcaveHullProps props, IGPCancelTracker tracker)
            : base(tracker)
        {
            _spatialReference = SpatialReferenceParser.ParseSpatialReference(props.SpatialReference, true);
            m_MultiPatchConcaveHull = new PolygonResultBuffer();
            var mpchp = new QueryOptions
            {
                SpatialReference = _spatialReference,
                Extent = EnvelopeBuilderEx.FromJson(props.Extent),
                Tolerance = props.CutOffValue,
                Densify = props.HolesAllowed,
                GeometryType = Enum.TryParse(props.GeometryType, out GeometryType geoType) == true ? geoType : GeometryType.Unknown
            };
            m_MultiPatchConcaveHull.WriteQuery(mpchp);
        }

        protected override void AddGeometry(Geometry geometry)
        {
            var geoType = geometry.GeometryType;
            switch (geoType)
            {
                case GeometryType.Polyline:
                case GeometryType.Polygon:
                    {
                        var gpsr = geometry.SpatialReference;
                        // Without a spatial reference the value passed on is 0.001; otherwise it
                        // comes from MetersPerUnit of that reference.
                        var nearDist = gpsr == null ? 0.001 : gpsr.MetersPerUnit();
                        geometry = GeometryBufferer.Project(SpatialReferenceProvider.GetConfiguredContext(), geometry, nearDist, true, false);
                        // Simplification runs only when the projected result is not empty;
                        // geometry types other than lines and polygons skip this preparation
                        // entirely.
                        if (!GeometryEmptyChecker.IsEmpty(SpatialReferenceProvider.GetConfiguredContext(), geometry, false))
                        {
                            geometry = GeometryCloner.SimplifyGeometryEx<Geometry>(geometry, true);
                        }

                        break;
                    }
            }

            // Every geometry, prepared or not, widens the running extent that CreateGeometry later
            // hands to the buffer.
            m_EnvelopeBuilderEx.Union(geometry.Extent);
            base.AddGeometry(geometry);
        }

        protected override Polygon CreateGeometry()
        {
            PolygonResultBuffer mpcoh = m_MultiPatchConcaveHull;
            Envelope extent = m_EnvelopeBuilderEx.ToGeometry();
            mpcoh.WriteExtent(extent);
            // When the buffer does not accept the collected geometries, no polygon is produced.
            if (mpcoh.WriteGeometries(_geometries))
            {
                return m_MultiPatchConcaveHull.ReadPolygon();
            }

            return null;
        }

        protected override void Reset()
        {
            m_EnvelopeBuilderEx.SetEmpty();
            base.Reset();
            Finish();
        }

        protected void Finish()
        {
            m_MultiPatchConcaveHull.Dispose();
        }
    }
}
