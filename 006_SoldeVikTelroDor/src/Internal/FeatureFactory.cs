/*
 * Converts KML geometries into GeometryState records, each pairing an ArcGIS geometry with
 * attribute values keyed by FieldCode. CreateFeatures picks a method by geometry type. Single
 * shapes give one feature, tracks give a line plus one point feature per position, and multi
 * geometries are walked recursively with same-typed parts grouped. Every method applies the same
 * optional clip test against the extent given to the constructor, and the Z flag given there
 * decides whether elevations are kept. Both settings stay fixed for the factory's lifetime.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Provides conversion methods from KML geometries to feature states
/// </summary>
internal sealed class FeatureFactory
{
	/// <summary>
	/// Null turns off every clip test. When it is set, a feature that doesn't touch it is dropped
	/// whole; kept geometries are never cut to it.
	/// </summary>
	private readonly Envelope clipMapExtent;
	private readonly bool includeZ;

	/// <summary>
	/// Creates a factory that clips to an optional extent
	/// </summary>
	/// <param name="clipMapExtent">extent to clip to, or null for no clipping</param>
	/// <param name="includeZ">true to keep Z values</param>
	internal FeatureFactory(Envelope clipMapExtent, bool includeZ)
	{
		this.clipMapExtent = clipMapExtent;
		this.includeZ = includeZ;
	}

	/// <summary>
	/// Gets new feature states from a KML geometry
	/// </summary>
	/// <param name="geometry"></param>
	/// <returns>list of feature states or null if the geometry isn't supported</returns>
	internal List<GeometryState> CreateFeatures(Geometry2 geometry) =>
		geometry switch
		{
			KmlPoint point => [CreatePointFeature(point)],
			LineString line => [CreateLineFeature(line)],
			LinearRing ring => [CreateRingFeature(ring)],
			KmlPolygon polygon => [CreatePolygonFeature(polygon)],
			KmlTrack track => CreateTrackFeatures(track),
			MultiTrack multiTrack => CreateMultiTrackFeatures(multiTrack),
			MultiGeometry multiGeometry => CreateMultiGeometryFeatures(multiGeometry),
			_ => null
		};

	/// <summary>
	/// Gets a feature state from a KML point
	/// </summary>
	/// <param name="point"></param>
	/// <returns>feature state or null if the point is outside the clip extent</returns>
	private GeometryState CreatePointFeature(KmlPoint point)
	{
		// A null map point gives no feature, so the single-item list from CreateFeatures then
		// holds null.
		var mapPoint = point.ToMapPointFromPart(includeZ);
		if (mapPoint == null) return null;
		// Intersects is used for points, so a point lying on the extent's boundary is kept.
		if (clipMapExtent != null && !GeometryEngine.Instance.Intersects(mapPoint, clipMapExtent)) return null;

		return new GeometryState
		{
			Geometry = mapPoint,
			Attributes = new Dictionary<FieldCode, object>
			{
				{ FieldCode.SortOrder, point.Extrude },
				{ FieldCode.AltitudeMode, point.AltitudeMode }
			}
		};
	}

	/// <summary>
	/// Gets a feature state from one or more KML line strings
	/// </summary>
	/// <param name="lines"></param>
	/// <returns>feature state or null</returns>
	private GeometryState CreateLineFeature(params LineString[] lines)
	{
		// All lines go into one polyline, but its attributes come from the first line only.
		// CreateGroupedFeatures passes several lines only when they share Visible, Altitude and
		// Flagged, so no values are lost. It never passes an empty array, which lines[0] relies
		// on.
		var polyline = lines.ToPolylineFromSegments(includeZ);
		if (polyline == null) return null;
		// A line is kept if any part of it touches the extent.
		if (clipMapExtent != null && GeometryEngine.Instance.Disjoint(polyline, clipMapExtent)) return null;

		return new GeometryState
		{
			Geometry = polyline,
			Attributes = new Dictionary<FieldCode, object>
			{
				{ FieldCode.SortOrder, lines[0].Extrude },
				{ FieldCode.AltitudeMode, lines[0].AltitudeMode },
				{ FieldCode.Flag, lines[0].Tessellate }
			}
		};
	}

	/// <summary>
	/// Gets a feature state from one or more KML linear rings
	/// </summary>
	/// <param name="rings"></param>
	/// <returns>feature state or null</returns>
	private GeometryState CreateRingFeature(params LinearRing[] rings)
	{
		// Rings become polyline outlines, not filled polygons.
		var polyline = rings.ToPolylineFromPaths(includeZ);
		if (polyline == null) return null;
		if (clipMapExtent != null && GeometryEngine.Instance.Disjoint(polyline, clipMapExtent)) return null;

		return new GeometryState
		{
			Geometry = polyline,
			Attributes = new Dictionary<FieldCode, object>
			{
				{ FieldCode.SortOrder, rings[0].Extrude },
				{ FieldCode.AltitudeMode, rings[0].AltitudeMode },
				{ FieldCode.Flag, rings[0].Tessellate }
			}
		};
	}

	/// <summary>
	/// Gets a feature state from one or more KML polygons
	/// </summary>
	/// <param name="polygons"></param>
	/// <returns>feature state or null</returns>
	private GeometryState CreatePolygonFeature(params KmlPolygon[] polygons)
	{
		var polygon = polygons.ToPolygon(includeZ);
		if (polygon == null) return null;
		if (clipMapExtent != null && GeometryEngine.Instance.Disjoint(polygon, clipMapExtent)) return null;

		return new GeometryState
		{
			Geometry = polygon,
			Attributes = new Dictionary<FieldCode, object>
			{
				{ FieldCode.SortOrder, polygons[0].Extrude },
				{ FieldCode.AltitudeMode, polygons[0].AltitudeMode },
				{ FieldCode.Flag, polygons[0].Tessellate }
			}
		};
	}

	/// <summary>
	/// Gets the track line and one feature state per track point
	/// </summary>
	/// <param name="track"></param>
	/// <returns>list of feature states or null</returns>
	private List<GeometryState> CreateTrackFeatures(KmlTrack track)
	{
		// If no point list can be built, the whole track is skipped, including its point features.
		var points = MapPointListFactory.Create(track.Coordinates, includeZ);
		if (points == null) return null;

		var polyline = PolylineBuilderEx.CreatePolyline(points, includeZ ? AttributeFlags.HasZ : AttributeFlags.None, SpatialReferenceFactory.Create());
		// When the line misses the extent, every point on it misses too, so returning null here
		// loses no point features.
		if (clipMapExtent != null && GeometryEngine.Instance.Disjoint(polyline, clipMapExtent)) return null;

		var feature = new GeometryState
		{
			Geometry = polyline,
			Attributes = new Dictionary<FieldCode, object>
			{
				{ FieldCode.AltitudeMode, track.AltitudeMode }
			}
		};
		// For a single track the line feature comes first, followed by the point features in
		// coordinate order.
		var features = new List<GeometryState> { feature };
		AddPointFeatures(features, track, points);
		return features;
	}

	/// <summary>
	/// Gets the multi-track line and one feature state per point of each track
	/// </summary>
	/// <param name="multiTrack"></param>
	/// <returns>list of feature states or null</returns>
	private List<GeometryState> CreateMultiTrackFeatures(MultiTrack multiTrack)
	{
		if (multiTrack == null) return null;

		var tracks = multiTrack.Tracks;
		if (tracks == null || tracks.Count == 0) return null;

		var features = new List<GeometryState>();
		var builder = new PolylineBuilderEx(SpatialReferenceFactory.Create()) { HasZ = includeZ };
		// With Interpolate, all tracks are joined into one part, so a segment bridges the end of
		// one track and the start of the next. For tracks of 3 and 2 points that gives one part of
		// 5 points. Without it, they give two parts of 3 and 2 points.
		if (multiTrack.Interpolate)
		{
			var allPoints = new List<MapPoint>();
			// AddTrackPoints also adds the point features to the list as it goes. If the line
			// later proves disjoint, the whole list is discarded with them.
			AddTrackPoints(allPoints.AddRange);
			builder.AddPart(allPoints);
		}
		else
		{
			AddTrackPoints(builder.AddPart);
		}

		var polyline = builder.ToGeometry();
		if (clipMapExtent != null && GeometryEngine.Instance.Disjoint(polyline, clipMapExtent)) return null;

		var feature = new GeometryState
		{
			Geometry = polyline,
			Attributes = new Dictionary<FieldCode, object>
			{
				{ FieldCode.AltitudeMode, multiTrack.AltitudeMode }
			}
		};
		// Here the line feature is appended after all point features, unlike in
		// CreateTrackFeatures.
		features.Add(feature);
		return features;

		// Shares features, tracks and includeZ with the enclosing method. For each track, the
		// point features are added before its points reach the builder or the combined list.
		void AddTrackPoints(Action<IEnumerable<MapPoint>> addPoints)
		{
			foreach (var track in tracks)
			{
				var points = MapPointListFactory.Create(track.Coordinates, includeZ);
				if (points == null) continue;
				AddPointFeatures(features, track, points);
				addPoints(points);
			}
		}
	}

	/// <summary>
	/// Adds one feature state per track point inside the clip extent
	/// </summary>
	/// <param name="features">list to add to</param>
	/// <param name="track">track holding the times and extended data</param>
	/// <param name="points">track points</param>
	private void AddPointFeatures(List<GeometryState> features, KmlTrack track, IEnumerable<MapPoint> points)
	{
		// The index counts every point, skipped ones included, so it stays aligned with When and
		// the array values. With points 0, 1 and 2 and point 1 outside, the features get When[0]
		// and When[2].
		var index = 0;
		foreach (var point in points)
		{
			if (clipMapExtent != null && GeometryEngine.Instance.Disjoint(point, clipMapExtent))
			{
				index++;
				continue;
			}

			// Each point gets its own dictionary, so features don't share extended data.
			var extendedData = new Dictionary<string, object>();
			var schemaData = track.ExtendedData.Records;
			if (schemaData != null)
			{
				foreach (var schema in schemaData)
				{
					var arrays = schema.SimpleArrayItems;
					if (arrays == null) continue;
					foreach (var array in arrays)
					{
						// A value array shorter than the point list gives null for the missing
						// positions. An array name repeated across schemas keeps the last schema's
						// value.
						extendedData[array.Name] = index < array.Values.Count ? array.Values[index] : null;
					}
				}
			}

			var feature = new GeometryState
			{
				Geometry = point,
				Attributes = new Dictionary<FieldCode, object>
				{
					{ FieldCode.AltitudeMode, track.AltitudeMode },
					{ FieldCode.Category, index < track.Whens.Count ? track.Whens[index] : null },
					{ FieldCode.Named, extendedData }
				}
			};
			features.Add(feature);
			index++;
		}
	}

	/// <summary>
	/// Gets the feature states of all geometries in a KML multi geometry
	/// </summary>
	/// <param name="multiGeometry"></param>
	/// <returns>list of feature states</returns>
	private List<GeometryState> CreateMultiGeometryFeatures(MultiGeometry multiGeometry)
	{
		var features = new List<GeometryState>();
		var geometries = multiGeometry.Geometries;

		// Output is ordered by type, not by source order: nested collections first, then points,
		// lines, rings, polygons, tracks and multi-tracks.
		foreach (var nested in geometries.OfType<MultiGeometry>())
		{
			features.AddRange(CreateMultiGeometryFeatures(nested));
		}

		// Points are never grouped, and a null result for a point outside the extent stays in the
		// list.
		var points = geometries.OfType<KmlPoint>().Select(CreatePointFeature).ToList();
		if (points.Count > 0) features.AddRange(points);

		features.AddRange(CreateGroupedFeatures<LineString>(geometries, CreateLineFeature));
		features.AddRange(CreateGroupedFeatures<LinearRing>(geometries, CreateRingFeature));
		features.AddRange(CreateGroupedFeatures<KmlPolygon>(geometries, CreatePolygonFeature));

		foreach (var track in geometries.OfType<KmlTrack>().ToList())
		{
			features.AddRange(CreateTrackFeatures(track) ?? []);
		}
		foreach (var multiTrack in geometries.OfType<MultiTrack>().ToList())
		{
			features.AddRange(CreateMultiTrackFeatures(multiTrack) ?? []);
		}
		return features;
	}

	/// <summary>
	/// Gets one feature state for all parts of a type if they share their settings, else one per part
	/// </summary>
	/// <typeparam name="T">part type</typeparam>
	/// <param name="geometries">geometries to take the parts from</param>
	/// <param name="factory">creates a feature state from parts</param>
	/// <returns>feature states</returns>
	private static IEnumerable<GeometryState> CreateGroupedFeatures<T>(IEnumerable<Geometry2> geometries, Func<T[], GeometryState> factory) where T : IPlacemark, IFlagged
	{
		var parts = geometries.OfType<T>().ToArray();
		if (parts.Length == 0) return Array.Empty<GeometryState>();

		var pivot = parts[0];
		// Grouping needs all parts to share Flagged, Visible and Altitude. For example, three
		// lines of which one has a different Altitude give three features, while three matching
		// lines give one feature.
		if (parts.Any(part => part.Tessellate != pivot.Tessellate || part.Extrude != pivot.Extrude || part.AltitudeMode != pivot.AltitudeMode))
		{
			// Select is deferred, so the factory runs only when the caller enumerates the result.
			return parts.Select(part => factory([part]));
		}
		return [factory(parts)];
	}
}
