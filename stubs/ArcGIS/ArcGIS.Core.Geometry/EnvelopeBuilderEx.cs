// Stand-in for the GIS host's SDK: builds envelopes from the corners it is given; a builder grows to cover the envelopes unioned into it.
using System;

namespace ArcGIS.Core.Geometry {
	public sealed class EnvelopeBuilderEx {
		private readonly SpatialReference spatialReference;
		private Envelope envelope;
		public EnvelopeBuilderEx(SpatialReference spatialReference = null) { this.spatialReference = spatialReference; envelope = new Envelope(spatialReference); }
		public EnvelopeBuilderEx(Envelope envelope) { spatialReference = envelope.SpatialReference; this.envelope = envelope; }
		public void SetEmpty() => envelope = new Envelope(spatialReference);
		public void Union(Envelope other) {
			if (other.IsEmpty) return;
			envelope = envelope.IsEmpty ? other : new Envelope(Math.Min(envelope.XMin, other.XMin), Math.Min(envelope.YMin, other.YMin), Math.Min(envelope.ZMin, other.ZMin),
				Math.Max(envelope.XMax, other.XMax), Math.Max(envelope.YMax, other.YMax), Math.Max(envelope.ZMax, other.ZMax), spatialReference);
		}
		// Grows (or shrinks) the envelope it builds about its centre, as Envelope.Expand.
		// The envelope becomes the box of the two corners (in any order).
		public void SetXYCoords(Coordinate2D minCoord, Coordinate2D maxCoord) => envelope = CreateEnvelope(Math.Min(minCoord.X, maxCoord.X), Math.Min(minCoord.Y, maxCoord.Y),
			Math.Max(minCoord.X, maxCoord.X), Math.Max(minCoord.Y, maxCoord.Y), spatialReference);
		public void Expand(double dx, double dy, bool asRatio) => envelope = envelope.Expand(dx, dy, asRatio);
		public Envelope ToGeometry() => envelope;
		public static Envelope FromJson(string jsonString) => (Envelope)GeometryEngine.Instance.ImportFromJson(JsonImportFlags.jsonImportDefaults, jsonString);
		public static Envelope CreateEnvelope(SpatialReference spatialReference = null) => new Envelope(spatialReference);
		public static Envelope CreateEnvelope(Envelope envelope) => envelope;
		public static Envelope CreateEnvelope(double xMin, double yMin, double xMax, double yMax, SpatialReference spatialReference = null) =>
			new Envelope(xMin, yMin, 0, xMax, yMax, 0, spatialReference);
		// The box of two corner points, in any order.
		public static Envelope CreateEnvelope(MapPoint point1, MapPoint point2, SpatialReference spatialReference = null) =>
			new Envelope(Math.Min(point1.X, point2.X), Math.Min(point1.Y, point2.Y), Math.Min(point1.Z, point2.Z),
				Math.Max(point1.X, point2.X), Math.Max(point1.Y, point2.Y), Math.Max(point1.Z, point2.Z), spatialReference ?? point1.SpatialReference);
		public static Envelope CreateEnvelope(Coordinate3D min, Coordinate3D max, SpatialReference spatialReference = null) =>
			new Envelope(min.X, min.Y, min.Z, max.X, max.Y, max.Z, spatialReference);
	}
}
