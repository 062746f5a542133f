using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
	// Public Class Polyline:
	#region Public Class Polyline
	/// <summary>
	/// Measures distances from a polyline.
	/// </summary>
	internal sealed class PolylineMeasure : GeometryMeasure
	{
		// Public Methods:
		#region Public Methods

		/// <summary>
		/// Gets the distance from this polyline to another geometry.
		/// </summary>
		/// <param name="doubledispatchercls">The measurer.</param>
		/// <param name="otherShape">The other geometry.</param>
		/// <returns>The distance from this polyline to the other geometry.</returns>
		public override double DistanceToShape(GeodesicMeasurer doubledispatchercls, GeometryMeasure otherShape)
		{
			return otherShape.DistanceToPolyline(doubledispatchercls, this);
		}

		/// <summary>
		/// Gets the distance from this polyline to a multipoint.
		/// </summary>
		/// <param name="doubledispatchercls">The measurer.</param>
		/// <param name="otherPoint">The multipoint.</param>
		/// <returns>The distance from this polyline to the multipoint.</returns>
		public override double DistanceToMultipoint(GeodesicMeasurer doubledispatchercls, MultipointMeasure otherPoint)
		{
			return otherPoint.DistanceToPolyline(doubledispatchercls, this);
		}

		/// <summary>
		/// Gets the distance from this polyline to another polyline.
		/// </summary>
		/// <param name="doubledispatchercls">The measurer.</param>
		/// <param name="otherPolyline">The other polyline.</param>
		/// <returns>The distance between the polylines.</returns>
		public override double DistanceToPolyline(GeodesicMeasurer doubledispatchercls, PolylineMeasure otherPolyline)
		{
			return doubledispatchercls.MeasureMultipartDistance(this, otherPolyline);
		}

		/// <summary>
		/// Gets the distance from this polyline to the boundary of a polygon.
		/// </summary>
		/// <param name="doubledispatchercls">The measurer.</param>
		/// <param name="otherPolygon">The polygon.</param>
		/// <returns>The distance from this polyline to the polygon.</returns>
		public override double DistanceToPolygon(GeodesicMeasurer doubledispatchercls, PolygonMeasure otherPolygon)
		{
			ArcGIS.Core.Geometry.Polygon polygon = otherPolygon.Geometry as ArcGIS.Core.Geometry.Polygon;
			PolylineMeasure boundary = new PolylineMeasure();
			boundary.Geometry = GeometryEngine.Instance.Boundary(polygon);
			double result = this.DistanceToPolyline(doubledispatchercls, boundary);
			otherPolygon.Tolerance = boundary.Tolerance;
			otherPolygon.Resolution = boundary.Resolution;
			return result;
		}

		#endregion
	}
	// End of Public Class Polyline
	#endregion

	// Public Class Polygon:
	#region Public Class Polygon
	/// <summary>
	/// Measures distances from a polygon by measuring from its boundary.
	/// </summary>
	internal sealed class PolygonMeasure : GeometryMeasure
	{
		// Public Methods:
		#region Public Methods

		/// <summary>
		/// Gets the distance from this polygon to another geometry.
		/// </summary>
		/// <param name="doubledispatchercls">The measurer.</param>
		/// <param name="otherShape">The other geometry.</param>
		/// <returns>The distance from this polygon to the other geometry.</returns>
		public override double DistanceToShape(GeodesicMeasurer doubledispatchercls, GeometryMeasure otherShape)
		{
			return otherShape.DistanceToPolygon(doubledispatchercls, this);
		}

		/// <summary>
		/// Gets the distance from this polygon to a multipoint.
		/// </summary>
		/// <param name="doubledispatchercls">The measurer.</param>
		/// <param name="otherPoint">The multipoint.</param>
		/// <returns>The distance from this polygon to the multipoint.</returns>
		public override double DistanceToMultipoint(GeodesicMeasurer doubledispatchercls, MultipointMeasure otherPoint)
		{
			return otherPoint.DistanceToPolygon(doubledispatchercls, this);
		}

		/// <summary>
		/// Gets the distance from this polygon to a polyline.
		/// </summary>
		/// <param name="doubledispatchercls">The measurer.</param>
		/// <param name="otherPolyline">The polyline.</param>
		/// <returns>The distance from this polygon to the polyline.</returns>
		public override double DistanceToPolyline(GeodesicMeasurer doubledispatchercls, PolylineMeasure otherPolyline)
		{
			return otherPolyline.DistanceToPolygon(doubledispatchercls, this);
		}

		/// <summary>
		/// Gets the distance between the boundaries of this and another polygon.
		/// </summary>
		/// <param name="doubledispatchercls">The measurer.</param>
		/// <param name="otherPolygon">The other polygon.</param>
		/// <returns>The distance between the polygons.</returns>
		public override double DistanceToPolygon(GeodesicMeasurer doubledispatchercls, PolygonMeasure otherPolygon)
		{
			PolylineMeasure thisBoundary = new PolylineMeasure();
			thisBoundary.Geometry = GeometryEngine.Instance.Boundary(this.Geometry);
			PolylineMeasure otherBoundary = new PolylineMeasure();
			otherBoundary.Geometry = GeometryEngine.Instance.Boundary(otherPolygon.Geometry);
			double result = thisBoundary.DistanceToPolyline(doubledispatchercls, otherBoundary);
			this.Tolerance = thisBoundary.Tolerance;
			this.Resolution = thisBoundary.Resolution;
			otherPolygon.Tolerance = otherBoundary.Tolerance;
			otherPolygon.Resolution = otherBoundary.Resolution;
			return result;
		}

		#endregion
	}
	// End of Public Class Polygon
	#endregion
}
