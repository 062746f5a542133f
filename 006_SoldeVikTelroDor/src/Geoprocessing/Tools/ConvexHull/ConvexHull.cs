/*
 * Collects input geometries, generalizing polylines and polygons and simplifying any shape that is
 * not simple as a feature. It then passes the accumulated list to a PolygonBuilder2, which yields
 * one output polygon or null. The builder's context carries the spatial reference parsed from the
 * props. Finish disposes the builder, so it belongs after CreateGeometry.
 */
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Geoprocessing.Tools;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Geoprocessing.Tools.ConvexHull
{
	public class ConvexHull : ManyToOneConverter<Geometry, Polygon>
	{
		private readonly PolygonBuilder2 _hullBuilder;

		public ConvexHull(ConvexHullProps props, IGPCancelTracker tracker) : base(tracker)
		{
			_spatialReference = SpatialReferenceParser.ParseSpatialReference(props.SpatialReference, true);
			_hullBuilder = new PolygonBuilder2();
			var context = new ProcessingContext
			{
				SpatialReference = _spatialReference
			};
			_hullBuilder.SetContext(context);
		}

		protected override void AddGeometry(Geometry geometry)
		{
			switch (geometry.GeometryType)
			{
				case GeometryType.Polyline:
				case GeometryType.Polygon:
				{
					// The tolerance scales with extent height: a height of 500 gives 0.05, and
					// with no extent a fixed 0.001 is used.
					double simplifyDistance = geometry.Extent != null
						? geometry.Extent.Height / 10000.0
						: 0.001;
					geometry = GeometryEngine.Instance.Generalize(geometry, simplifyDistance, true, false);
				}
					break;
			}
			// Runs for every geometry type, including those that were generalized above.
			if (!GeometryEngine.Instance.IsSimpleAsFeature(geometry, false))
				geometry = GeometryEngine.Instance.SimplifyAsFeature(geometry, true);
			base.AddGeometry(geometry);
		}

		protected override Polygon CreateGeometry()
		{
			// Returns null when the builder reports that it could not add the geometries.
			return _hullBuilder.AddGeometries(_geometries) ? _hullBuilder.GetPolygon() : null ;
		}

		protected void Finish()
		{
			_hullBuilder.Dispose();
		}
	}
}
