using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
	/// <summary>
	/// Measures distances from a multipoint by measuring from each of its points.
	/// </summary>
	internal sealed class MultipointMeasure : GeometryMeasure
	{
		// Public Methods:
		#region Public Methods

		/// <summary>
		/// Gets the distance from the nearest point of this multipoint to another geometry.
		/// </summary>
		/// <param name="doubledispatchercls">The measurer.</param>
		/// <param name="otherShape">The other geometry.</param>
		/// <returns> Distance from this object to the other geometry.</returns>
		public override double DistanceToShape(GeodesicMeasurer doubledispatchercls, GeometryMeasure otherShape)
		{
			ReadOnlyPointCollection tojectsbyins = ((Multipoint)this.Geometry).Points;
			double num = double.MaxValue;
			foreach (MapPoint toCoordPt in tojectsbyins)
			{
				GeometryMeasure deriveddby = doubledispatchercls.ToGeodesicGeometry(toCoordPt, false);
				double num2 = deriveddby.DistanceToShape(doubledispatchercls, otherShape);
				if (num2 < num)
				{
					this.Tolerance = deriveddby.Tolerance;
					this.Resolution = deriveddby.Resolution;
					num = num2;
				}
			}
			return num;
		}

		/// <summary>
		/// Gets the distance between the nearest points of this and another multipoint.
		/// </summary>
		/// <param name="doubledispatchercls">The measurer.</param>
		/// <param name="geomWithPoints">The other multipoint.</param>
		/// <returns> Distance from this object to the other multipoint.</returns>
		public override double DistanceToMultipoint(GeodesicMeasurer doubledispatchercls, MultipointMeasure geomWithPoints)
		{
			ReadOnlyPointCollection thisPoints = ((Multipoint)this.Geometry).Points;
			ReadOnlyPointCollection otherPoints = ((Multipoint)geomWithPoints.Geometry).Points;
			double num = double.MaxValue;
			foreach (MapPoint toCoordPt in thisPoints)
			{
				// compute distance to each point in the other geometry for their individual 
				// closest approach.
				GeometryMeasure deriveddby = doubledispatchercls.ToGeodesicGeometry(toCoordPt, false);
				foreach (MapPoint mapPoint in otherPoints)
				{
					GeometryMeasure b = doubledispatchercls.ToGeodesicGeometry(mapPoint, false);
					double num2 = deriveddby.DistanceToShape(doubledispatchercls, b);
					if (num2 < num)
					{
						this.Tolerance = deriveddby.Tolerance;
						this.Resolution = deriveddby.Resolution;
						geomWithPoints.Tolerance = b.Tolerance;
						geomWithPoints.Resolution = b.Resolution;
						num = num2;
					}
				}
			}
			return num;
		}

		/// <summary>
		/// Gets the distance from the nearest point of this multipoint to a polyline.
		/// </summary>
		/// <param name="doubledispatchercls">The measurer.</param>
		/// <param name="otherPolyline">The polyline.</param>
		/// <returns> Distance from this object to the polyline.</returns>
		public override double DistanceToPolyline(GeodesicMeasurer doubledispatchercls, PolylineMeasure otherPolyline)
		{
			Multipoint multipoint = this.Geometry as Multipoint;
			ReadOnlyPointCollection points = multipoint.Points;
			double dMinimumDistance = double.MaxValue;
			double otherTolerance = 0d;
			double otherResolution = 0d;
			int nearestIndex = -1;
			for (int i = 0; i < multipoint.PointCount; i++)
			{
				double dDistance = doubledispatchercls.ToGeodesicGeometry(points[i], false).DistanceToPolyline(doubledispatchercls, otherPolyline);
				if (dDistance < dMinimumDistance)
				{
					otherTolerance = otherPolyline.Tolerance;
					otherResolution = otherPolyline.Resolution;
					nearestIndex = i;
					dMinimumDistance = dDistance;
				}
			}
			otherPolyline.Tolerance = otherTolerance;
			otherPolyline.Resolution = otherResolution;
			if (nearestIndex >= 0)
			{
				this.Tolerance = points[nearestIndex].X;
				this.Resolution = points[nearestIndex].Y;
			}
			return dMinimumDistance;
		}

		/// <summary>
		/// Gets the distance from the nearest point of this multipoint to a polygon.
		/// </summary>
		/// <param name="doubledispatchercls">The measurer.</param>
		/// <param name="otherPolygon">The polygon.</param>
		/// <returns> Distance from this object to the polygon.</returns>
		public override double DistanceToPolygon(GeodesicMeasurer doubledispatchercls, PolygonMeasure otherPolygon)
		{
			Multipoint multipoint = this.Geometry as Multipoint;
			ReadOnlyPointCollection points = multipoint.Points;
			double dMinimumDistance = double.MaxValue;
			double otherTolerance = 0d;
			double otherResolution = 0d;
			int nearestIndex = -1;
			for (int i = 0; i < multipoint.PointCount; i++)
			{
				double dDistance = doubledispatchercls.ToGeodesicGeometry(points[i], false).DistanceToPolygon(doubledispatchercls, otherPolygon);
				if (dDistance < dMinimumDistance)
				{
					otherTolerance = otherPolygon.Tolerance;
					otherResolution = otherPolygon.Resolution;
					nearestIndex = i;
					dMinimumDistance = dDistance;
				}
			}
			otherPolygon.Tolerance = otherTolerance;
			otherPolygon.Resolution = otherResolution;
			if (nearestIndex >= 0)
			{
				this.Tolerance = points[nearestIndex].X;
				this.Resolution = points[nearestIndex].Y;
			}
			return dMinimumDistance;
		}
		#endregion
	}
}
