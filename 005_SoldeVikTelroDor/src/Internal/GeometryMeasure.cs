using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
	/// <summary>
	/// Base class of the geometries that take part in double-dispatched distance measurement.
	/// It also measures from a single point.
	/// </summary>
	internal class GeometryMeasure
	{
		private double tolerance;
		private double resolution;
		private ArcGIS.Core.Geometry.Geometry geometry;

		// Public Properties:
		#region Public Properties

		/// <summary>
		/// Gets or sets the first value of the location recorded for this geometry by the last measurement.
		/// </summary>
		public double Tolerance
		{
			get
			{
				return this.tolerance;
			}
			set
			{
				this.tolerance = value;
			}
		} // end Tolerance property

		/// <summary>
		/// Gets or sets the second value of the location recorded for this geometry by the last measurement.
		/// </summary>
		public double Resolution
		{
			get
			{
				return this.resolution;
			}
			set
			{
				this.resolution = value;
			}
		} // end Resolution property

		/// <summary> Geometry being measured. </summary>
		public ArcGIS.Core.Geometry.Geometry Geometry
		{
			get
			{
				return this.geometry;
			}
			set
			{
				this.geometry = value;
			}
		}
		#endregion Public Properties

		// Public Methods:
		#region Public Methods

		/// <summary>Gets the distance from itself to another measured geometry.</summary>
		/// <param name="doubledispatchercls">The measurer.</param>
		/// <param name="otherShape">The other geometry.</param>
		/// <returns>Returns the nearest distance from itself to the other geometry.</returns>
		public virtual double DistanceToShape(GeodesicMeasurer doubledispatchercls, GeometryMeasure otherShape)
		{
			return doubledispatchercls.MeasurePointDistance(this, otherShape);
		}

		/// <summary>Gets the distance from itself to a multipoint.</summary>
		/// <param name="doubledispatchercls">The measurer.</param>
		/// <param name="otherPoint">The multipoint to which the nearest distance from this object will be computed.</param>
		/// <returns>Returns the nearest distance from itself to the multipoint.</returns>
		public virtual double DistanceToMultipoint(GeodesicMeasurer doubledispatchercls, MultipointMeasure otherPoint)
		{
			return otherPoint.DistanceToShape(doubledispatchercls, this);
		}

		/// <summary>Gets the distance from itself to a polyline.</summary>
		/// <param name="doubledispatchercls">The measurer.</param>
		/// <param name="otherPolyline">The polyline to which the nearest distance from this object will be computed.</param>
		/// <returns>Returns the nearest distance from itself to the other polyline.</returns>
		public virtual double DistanceToPolyline(GeodesicMeasurer doubledispatchercls, PolylineMeasure otherPolyline)
		{
			double distAlongTarget;
			double distToTarget;
			LeftOrRightSide lastSide;
			ArcGIS.Core.Geometry.Polyline polyline = otherPolyline.Geometry as ArcGIS.Core.Geometry.Polyline;
			MapPoint nearestPoint = GeometryEngine.Instance.QueryPointAndDistance(polyline, SegmentExtensionType.NoExtension, this.Geometry as MapPoint, AsRatioOrLength.AsLength, out distAlongTarget, out distToTarget, out lastSide);
			if (doubledispatchercls.IsGeodesic)
			{
				double x = 0d;
				double y = 0d;
				double result = doubledispatchercls.FindNearestPointDistance(this.Geometry as MapPoint, otherPolyline.Geometry, ref x, ref y);
				otherPolyline.Tolerance = x;
				otherPolyline.Resolution = y;
				return result;
			}
			otherPolyline.Tolerance = nearestPoint.X;
			otherPolyline.Resolution = nearestPoint.Y;
			return distToTarget;
		}

		/// <summary>Gets the distance from itself to a polygon, measured to the polygon's boundary.</summary>
		/// <param name="doubledispatchercls">The measurer.</param>
		/// <param name="otherPolygon">The polygon to which the nearest distance from this object will be computed.</param>
		/// <returns>Returns the nearest distance from itself to the other polygon.</returns>
		public virtual double DistanceToPolygon(GeodesicMeasurer doubledispatchercls, PolygonMeasure otherPolygon)
		{
			ArcGIS.Core.Geometry.Polygon polygon = otherPolygon.Geometry as ArcGIS.Core.Geometry.Polygon;
			PolylineMeasure pyGon = new PolylineMeasure();
			pyGon.Geometry = GeometryEngine.Instance.Boundary(polygon) as ArcGIS.Core.Geometry.Polyline;
			double result = DistanceToPolyline(doubledispatchercls, pyGon);
			otherPolygon.Tolerance = pyGon.Tolerance;
			otherPolygon.Resolution = pyGon.Resolution;
			return result;
		}
		#endregion Public Methods
	}
}
