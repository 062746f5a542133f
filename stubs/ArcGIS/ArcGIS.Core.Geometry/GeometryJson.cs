// Stand-in for the GIS host's SDK: reads and writes the host's geometry JSON (x/y, points, paths, rings, xmin..ymax, spatialReference.wkid) for straight-segment 2D geometries.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace ArcGIS.Core.Geometry {
	internal static class GeometryJson {
		internal static Geometry Read(string json) {
			var o = JsonNode.Parse(json).AsObject();
			var sr = o["spatialReference"]?["wkid"] is JsonNode wkid ? SpatialReferenceBuilder.CreateSpatialReference((int)wkid) : null;
			MapPoint Point(JsonNode c) => new MapPoint((double)c[0], (double)c[1], 0, false, sr);
			List<IReadOnlyList<Segment>> Parts(JsonNode parts) => parts.AsArray().Select(p => Multipart.Lines(p.AsArray().Select(Point).ToList(), sr)).ToList();
			if (o["x"] != null) return new MapPoint((double)o["x"], (double)o["y"], 0, false, sr);
			if (o["points"] != null) return new Multipoint(o["points"].AsArray().Select(Point).ToList(), false, false, sr);
			if (o["paths"] != null) return new Polyline(Parts(o["paths"]), false, false, sr);
			if (o["rings"] != null) return new Polygon(Parts(o["rings"]), false, false, sr);
			if (o["xmin"] != null) return new Envelope((double)o["xmin"], (double)o["ymin"], 0, (double)o["xmax"], (double)o["ymax"], 0, sr);
			throw new NotSupportedException("This geometry JSON is not stood in.");
		}

		internal static string Write(Geometry geometry) {
			JsonArray Xy(MapPoint p) => new JsonArray(p.X, p.Y);
			JsonArray Parts(Multipart m) => new JsonArray(m.Parts.Select(part => (JsonNode)new JsonArray(Multipart.PartPoints(part).Select(p => (JsonNode)Xy(p)).ToArray())).ToArray());
			var o = geometry switch {
				MapPoint p => new JsonObject { ["x"] = p.X, ["y"] = p.Y },
				Multipoint m => new JsonObject { ["points"] = new JsonArray(m.Points.Select(p => (JsonNode)Xy(p)).ToArray()) },
				Polyline l => new JsonObject { ["paths"] = Parts(l) },
				Polygon g => new JsonObject { ["rings"] = Parts(g) },
				Envelope e => new JsonObject { ["xmin"] = e.XMin, ["ymin"] = e.YMin, ["xmax"] = e.XMax, ["ymax"] = e.YMax },
				_ => throw new NotSupportedException($"{geometry.GeometryType} JSON is not stood in.")
			};
			if (geometry.SpatialReference != null) o["spatialReference"] = new JsonObject { ["wkid"] = geometry.SpatialReference.Wkid };
			return o.ToJsonString();
		}
	}
}
