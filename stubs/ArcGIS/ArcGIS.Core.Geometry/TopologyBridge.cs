// Stand-in for the GIS host's SDK: hands straight-segment geometries to NetTopologySuite and back for the engine operations stood in (2D; curves are not stood in).
using System;
using System.Collections.Generic;
using System.Linq;
using NetTopologySuite.Algorithm;
using Nts = NetTopologySuite.Geometries;

namespace ArcGIS.Core.Geometry {
	internal static class TopologyBridge {
		private static readonly Nts.GeometryFactory Factory = new Nts.GeometryFactory();

		internal static Nts.Geometry ToNts(Geometry geometry) {
			switch (geometry) {
				case MapPoint p: return Factory.CreatePoint(new Nts.Coordinate(p.X, p.Y));
				case Multipoint m: return Factory.CreateMultiPoint(m.Points.Select(p => Factory.CreatePoint(new Nts.Coordinate(p.X, p.Y))).ToArray());
				case Envelope e: return e.IsEmpty ? Factory.CreatePolygon() : Factory.ToGeometry(new Nts.Envelope(e.XMin, e.XMax, e.YMin, e.YMax));
				case Polyline l: return Factory.CreateMultiLineString(l.Parts.Where(p => p.Count > 0).Select(p => Factory.CreateLineString(Coordinates(p))).ToArray());
				case Polygon g: return ToNtsPolygon(g);
				default: throw new NotSupportedException($"{geometry.GeometryType} is not stood in for engine operations.");
			}
		}

		private static Nts.Coordinate[] Coordinates(IEnumerable<Segment> part) {
			var segments = part.ToList();
			if (segments.Any(s => s.SegmentType != SegmentType.Line)) throw new NotSupportedException("Engine operations on curves are not stood in.");
			return Multipart.PartPoints(segments).Select(p => new Nts.Coordinate(p.X, p.Y)).ToArray();
		}

		// Clockwise rings are outer rings, counter-clockwise rings are holes of the outer ring that holds them, as the host keeps them.
		private static Nts.Geometry ToNtsPolygon(Polygon polygon) {
			var rings = polygon.Parts.Where(p => p.Count > 0).Select(p => {
				var c = Coordinates(p);
				if (!c[0].Equals2D(c[c.Length - 1])) c = c.Append(c[0].Copy()).ToArray();
				return Factory.CreateLinearRing(c);
			}).ToList();
			var shells = rings.Where(r => !Orientation.IsCCW(r.CoordinateSequence)).ToList();
			var holes = rings.Where(r => Orientation.IsCCW(r.CoordinateSequence)).ToList();
			var holesOf = shells.ToDictionary(s => s, s => new List<Nts.LinearRing>());
			foreach (var hole in holes) {
				var shell = shells.FirstOrDefault(s => Factory.CreatePolygon(s).Contains(Factory.CreatePoint(hole.Coordinates[0])));
				if (shell != null) holesOf[shell].Add(hole);
				else { var reversed = (Nts.LinearRing)hole.Reverse(); shells.Add(reversed); holesOf[reversed] = new List<Nts.LinearRing>(); }
			}
			return Factory.CreateMultiPolygon(shells.Select(s => Factory.CreatePolygon(s, holesOf[s].ToArray())).ToArray());
		}

		internal static Geometry FromNts(Nts.Geometry geometry, Geometry like) => FromNts(geometry, like.SpatialReference, like is Polyline);

		internal static Geometry FromNts(Nts.Geometry geometry, SpatialReference sr, bool lineIfEmpty) {
			switch (geometry) {
				case Nts.Point p: return p.IsEmpty ? new Multipoint(new MapPoint[0], false, false, sr) : new MapPoint(p.X, p.Y, 0, false, sr);
				case Nts.MultiPoint m: return new Multipoint(m.Coordinates.Select(c => new MapPoint(c.X, c.Y, 0, false, sr)).ToList(), false, false, sr);
				case Nts.LineString l: return new Polyline(new[] { Lines(l.Coordinates, sr) }, false, false, sr);
				case Nts.MultiLineString ml: return new Polyline(ml.Geometries.Select(g => Lines(g.Coordinates, sr)).ToList(), false, false, sr);
				case Nts.Polygon g: return new Polygon(Rings(g, sr).ToList(), false, false, sr);
				case Nts.MultiPolygon mg: return new Polygon(mg.Geometries.Cast<Nts.Polygon>().SelectMany(g => Rings(g, sr)).ToList(), false, false, sr);
				case Nts.GeometryCollection c when c.IsEmpty:
					return lineIfEmpty ? new Polyline(new IReadOnlyList<Segment>[0], false, false, sr) : new Polygon(new IReadOnlyList<Segment>[0], false, false, sr);
				default: throw new NotSupportedException($"{geometry.GeometryType} results are not stood in.");
			}
		}

		// The leaf geometries (points, lines, polygons) of a result.
		internal static IEnumerable<Nts.Geometry> Components(Nts.Geometry geometry) =>
			geometry is Nts.GeometryCollection c ? Enumerable.Range(0, c.NumGeometries).SelectMany(i => Components(c.GetGeometryN(i))) : new[] { geometry };

		internal static int Dimension(Geometry geometry) => geometry switch {
			MapPoint or Multipoint => 0, Polyline => 1, Polygon or Envelope => 2,
			_ => throw new NotSupportedException($"{geometry.GeometryType} is not stood in for engine operations.")
		};

		// The parts of the intersection of the given dimension: a multipoint, a polyline or a polygon.
		internal static Geometry Intersection(Geometry geometry1, Geometry geometry2, int dimension) {
			var sr = geometry1.SpatialReference;
			var parts = Components(ToNts(geometry1).Intersection(ToNts(geometry2))).Where(g => !g.IsEmpty && (int)g.Dimension == dimension).ToArray();
			switch (dimension) {
				case 0: return new Multipoint(parts.Select(p => new MapPoint(p.Coordinate.X, p.Coordinate.Y, 0, false, sr)).ToList(), false, false, sr);
				case 1: return FromNts(Factory.CreateMultiLineString(parts.Cast<Nts.LineString>().ToArray()), sr, true);
				default: return FromNts(Factory.CreateMultiPolygon(parts.Cast<Nts.Polygon>().ToArray()), sr, false);
			}
		}

		// A polyline is split where the cutter meets it (crossings and the ends of shared stretches); a polygon into the faces that its
		// outline and the cutter close off inside it. Each piece is one geometry; an uncut geometry gives none.
		internal static IReadOnlyList<Geometry> Cut(Multipart multipart, Polyline cutter) {
			var target = ToNts(multipart);
			var blade = ToNts(cutter);
			if (multipart is Polyline polyline) {
				var at = Components(target.Intersection(blade)).Where(g => !g.IsEmpty).SelectMany(g => g is Nts.LineString l
					? new[] { l.StartPoint.Coordinate, l.EndPoint.Coordinate } : g.Coordinates).Select(c => (c.X, c.Y)).ToList();
				var box = target.EnvelopeInternal;
				return LinearReferencing.Cut(polyline, at, 1e-9 * (1 + Math.Max(box.Width, box.Height)));
			}
			var polygonizer = new NetTopologySuite.Operation.Polygonize.Polygonizer();
			polygonizer.Add(target.Boundary.Union(blade));
			var faces = polygonizer.GetPolygons().Where(f => target.Contains(f.InteriorPoint)).ToList();
			return faces.Count < 2 ? new Geometry[0] : faces.Select(f => FromNts(f, multipart.SpatialReference, false)).ToList();
		}

		private static IReadOnlyList<Segment> Lines(Nts.Coordinate[] coordinates, SpatialReference sr) =>
			Multipart.Lines(coordinates.Select(c => new MapPoint(c.X, c.Y, 0, false, sr)).ToList(), sr);

		private static IEnumerable<IReadOnlyList<Segment>> Rings(Nts.Polygon polygon, SpatialReference sr) {
			if (polygon.IsEmpty) yield break;
			var shell = polygon.Shell.Coordinates;
			yield return Lines(Orientation.IsCCW(shell) ? shell.Reverse().ToArray() : shell, sr);
			foreach (var hole in polygon.Holes) {
				var c = hole.Coordinates;
				yield return Lines(Orientation.IsCCW(c) ? c : c.Reverse().ToArray(), sr);
			}
		}
	}
}
