/*
 * Turns Coordinate values into WGS84 MapPoints, with or without Z, either one at a time or across
 * a List or a CoordinateList.
 */
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class PointExtensions
{
	internal static MapPoint ToMapPoint(this Coordinate pt, bool useZ)
	{
		if (pt == null)
		{
			return null;
		}
		if (!useZ)
		{
			return MapPointBuilderEx.CreateMapPoint(pt.X, pt.Y, SpatialReferences.WGS84);
		}
		return MapPointBuilderEx.CreateMapPoint(pt.X, pt.Y, pt.Z, SpatialReferences.WGS84);
	}

	internal static IEnumerable<MapPoint> ToMapPointsFromList(this List<Coordinate> points, bool useZ)
	{
		// This is deferred, so points convert only when enumerated, and null entries become null
		// MapPoints.
		return points.Select((Coordinate pt) => pt.ToMapPoint(useZ));
	}

	internal static IEnumerable<MapPoint> ToMapPointsFromGroup(this CoordinateList mp, bool useZ)
	{
		List<Coordinate> geoms = mp.Coordinates;
		if (geoms != null)
		{
			// ToList runs the conversion immediately. A null Coordinates list gives an empty
			// sequence.
			return geoms.ToMapPointsFromList(useZ).ToList();
		}
		return Enumerable.Empty<MapPoint>();
	}
}
