/*
 * Opens a cursor over chosen features of a feature class and tests each shape, in turn, against
 * one fixed geometry. For the first match it returns the feature's object ID and a point from the
 * matched pair. The constructor builds the query and owns the cursor until Dispose, and
 * TryGetNextMatch advances that cursor. FindMatch dispatches on the fixed geometry's type, and the
 * Match helpers then dispatch on the other shape's type, at times swapping the arguments so that
 * one pair routine serves both orders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal sealed class FeatureMatchCursor : IDisposable
{
	private readonly Geometry geometry;

	private readonly RowCursor cursor;

	/// <summary>
	/// ObjectIDs limits the search to the given IDs; SubFields joins three parts, two of them read
	/// from the feature class.
	/// </summary>
	public FeatureMatchCursor(Geometry geometry, FeatureClass featureClass, IReadOnlyList<long> objectIds, SpatialReference? spatialReference = null)
	{
		this.geometry = geometry;
		QueryFilter filter = new QueryFilter();
		filter.ObjectIDs = objectIds;
		filter.SubFields = SingletonHolder1305.Join2(InstanceHolder491.ebts(featureClass), StringResourceDecoder.Decrypt("\uF7D1\uF7DD", 63485), TableNameResolver.dyxk(featureClass));
		filter.OutputSpatialReference = spatialReference;
		// The second argument asks for a recycling cursor, so the row in Current is reused by the
		// next MoveNext; only its shape and ID are read before moving on.
		cursor = featureClass.Search(filter, true);
	}

	public void Dispose()
	{
		cursor.Dispose();
	}

	public bool TryGetNextMatch(out long featureId, out IReadOnlyList<Point2D>? points)
	{
		// When nothing matches, featureId stays -1 and points becomes an empty array, so callers
		// must check the return value first.
		featureId = -1L;
		while (cursor.MoveNext())
		{
			Feature feature = (Feature)cursor.Current;
			Geometry shape = feature.GetShape();
			// Empty shapes are skipped rather than ending the search.
			if (shape.IsEmpty)
			{
				continue;
			}
			if (FindMatch(geometry, shape, out points))
			{
				featureId = feature.GetObjectID();
				return true;
			}
		}
		points = new Point2D[0];
		return false;
	}

	private static bool FindMatch(Geometry source, Geometry target, out IReadOnlyList<Point2D>? points)
	{
		switch (source.GeometryType)
		{
		case GeometryType.Polyline:
			return MatchPolyline(source, target, out points);
		case GeometryType.Polygon:
			return MatchPolygon(source, target, out points);
		// A point source always matches and yields itself, whatever the target is.
		case GeometryType.Point:
		{
			MapPoint point = (MapPoint)source;
			points = new Point2D[] { new Point2D { X = point.X, Y = point.Y } };
			return true;
		}
		case GeometryType.Multipoint:
			return MatchMultipoint(source, target, out points);
		default:
			points = new Point2D[0];
			return false;
		}
	}

	private static bool MatchMultipoint(Geometry source, Geometry target, out IReadOnlyList<Point2D>? points)
	{
		// Point, polyline and polygon targets swap the arguments so that the target's matcher
		// handles the pair; for example, multipoint against polyline becomes
		// MatchPolyline(polyline, multipoint).
		switch (target.GeometryType)
		{
		case GeometryType.Point:
			return FindMatch(target, source, out points);
		case GeometryType.Multipoint:
			return MatchByIntersection(source, target, out points);
		case GeometryType.Polyline:
			return MatchPolyline(target, source, out points);
		case GeometryType.Polygon:
			return MatchPolygon(target, source, out points);
		default:
			points = new Point2D[0];
			return false;
		}
	}

	private static bool MatchPolyline(Geometry source, Geometry target, out IReadOnlyList<Point2D>? points)
	{
		switch (target.GeometryType)
		{
		case GeometryType.Point:
			return FindMatch(target, source, out points);
		case GeometryType.Multipoint:
			return MatchVertices(source, (Multipoint)target, out points);
		case GeometryType.Polyline:
			return MatchByIntersection(source, target, out points);
		case GeometryType.Polygon:
			return MatchPolygon(target, source, out points);
		default:
			points = new Point2D[0];
			return false;
		}
	}

	private static bool MatchPolygon(Geometry source, Geometry target, out IReadOnlyList<Point2D>? points)
	{
		switch (target.GeometryType)
		{
		case GeometryType.Multipoint:
			return MatchVertices(source, (Multipoint)target, out points);
		case GeometryType.Point:
			return FindMatch(target, source, out points);
		case GeometryType.Polyline:
			return MatchByIntersection(source, target, out points);
		case GeometryType.Polygon:
			return MatchByIntersection(source, target, out points);
		default:
			points = new Point2D[0];
			return false;
		}
	}

	/// <summary>
	/// Stops at the first vertex that passes either test, so a match yields exactly one point;
	/// points is the list being filled and stays empty on false.
	/// </summary>
	private static bool MatchVertices(Geometry source, Multipoint multipoint, out IReadOnlyList<Point2D>? points)
	{
		List<Point2D> matches = new List<Point2D>();
		points = matches;
		foreach (MapPoint point in multipoint.Points)
		{
			if (InstanceHolder37311.dtyy(GeometryEngine.Instance, source, point) || SingletonHolder27912.dyds(GeometryEngine.Instance, source, point))
			{
				matches.Add(new Point2D { X = point.X, Y = point.Y });
				return true;
			}
		}
		return false;
	}

	private static bool MatchByIntersection(Geometry source, Geometry target, out IReadOnlyList<Point2D>? points)
	{
		// Defaults to the target's first point. Only when the test below is false does it try the
		// first point of the 0-dimensional intersection, then that of the 1-dimensional one,
		// keeping the default if both are empty. It always returns true.
		MapPoint point = GetFirstPoint(target);
		if (!InstanceHolder36511.dtyi(GeometryEngine.Instance, source, target))
		{
			MapPoint? crossing = InstanceHolder30511.dtts(GeometryEngine.Instance.Intersection(source, target, GeometryDimensionType.EsriGeometry0Dimension)).FirstOrDefault();
			if (crossing == null)
			{
				crossing = InstanceHolder30511.dtts(GeometryEngine.Instance.Intersection(source, target, GeometryDimensionType.EsriGeometry1Dimension)).FirstOrDefault();
			}
			if (crossing != null)
			{
				point = crossing;
			}
		}
		points = new Point2D[] { new Point2D { X = point.X, Y = point.Y } };
		return true;
	}

	private static MapPoint GetFirstPoint(Geometry geometry)
	{
		// First throws if the geometry yields no points.
		return InstanceHolder30511.dtts(geometry).First();
	}
}
