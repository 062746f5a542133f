// Stand-in for the GIS host's SDK: reads and writes the host's geometry JSON (x/y, points, paths, rings, xmin..ymax, spatialReference.wkid; z with hasZ) for straight-segment geometries.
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
			// "hasZ": each coordinate array's third value (a point's "z") is its z.
			bool hasZ = o["hasZ"] is JsonNode z && (bool)z;
			MapPoint Point(JsonNode c) => new MapPoint((double)c[0], (double)c[1], hasZ ? (double)c[2] : 0, hasZ, sr);
			List<IReadOnlyList<Segment>> Parts(JsonNode parts) => parts.AsArray().Select(p => Multipart.Lines(p.AsArray().Select(Point).ToList(), sr)).ToList();
			if (o["x"] != null) return new MapPoint((double)o["x"], (double)o["y"], hasZ ? (double)o["z"] : 0, hasZ, sr);
			if (o["points"] != null) return new Multipoint(o["points"].AsArray().Select(Point).ToList(), hasZ, false, sr);
			if (o["paths"] != null) return new Polyline(Parts(o["paths"]), hasZ, false, sr);
			if (o["rings"] != null) return new Polygon(Parts(o["rings"]), hasZ, false, sr);
			if (o["xmin"] != null) return new Envelope((double)o["xmin"], (double)o["ymin"], 0, (double)o["xmax"], (double)o["ymax"], 0, sr);
			throw new NotSupportedException("This geometry JSON is not stood in.");
		}

		internal static string Write(Geometry geometry) {
			JsonArray Xy(MapPoint p) => geometry.HasZ ? new JsonArray(p.X, p.Y, p.Z) : new JsonArray(p.X, p.Y);
			JsonArray Parts(Multipart m) => new JsonArray(m.Parts.Select(part => (JsonNode)new JsonArray(Multipart.PartPoints(part).Select(p => (JsonNode)Xy(p)).ToArray())).ToArray());
			var o = geometry switch {
				MapPoint p => new JsonObject { ["x"] = p.X, ["y"] = p.Y },
				Multipoint m => new JsonObject { ["points"] = new JsonArray(m.Points.Select(p => (JsonNode)Xy(p)).ToArray()) },
				Polyline l => new JsonObject { ["paths"] = Parts(l) },
				Polygon g => new JsonObject { ["rings"] = Parts(g) },
				Envelope e => new JsonObject { ["xmin"] = e.XMin, ["ymin"] = e.YMin, ["xmax"] = e.XMax, ["ymax"] = e.YMax },
				_ => throw new NotSupportedException($"{geometry.GeometryType} JSON is not stood in.")
			};
			if (geometry.HasZ && geometry is not Envelope) {
				o["hasZ"] = true;
				if (geometry is MapPoint point) o["z"] = point.Z;
			}
			if (geometry.SpatialReference != null) o["spatialReference"] = new JsonObject { ["wkid"] = geometry.SpatialReference.Wkid };
			return o.ToJsonString();
		}
	}
}
