// Stand-in for the GIS host's SDK: builds envelopes from the corners (and z and m ranges) it is given; a builder grows to cover the
// envelopes unioned into it; it builds an empty envelope until its x and y ranges are set.
using System;

namespace ArcGIS.Core.Geometry {
	public sealed class EnvelopeBuilderEx {
		private SpatialReference spatialReference;
		public EnvelopeBuilderEx(SpatialReference spatialReference = null) { this.spatialReference = spatialReference; SetEmpty(); }
		public EnvelopeBuilderEx(Envelope envelope) { spatialReference = envelope.SpatialReference; Set(envelope); HasZ = envelope.HasZ; HasM = envelope.HasM; }
		public bool HasZ { get; set; }
		public bool HasM { get; set; }
		public double XMin { get; set; }
		public double YMin { get; set; }
		public double ZMin { get; set; }
		public double MMin { get; set; }
		public double XMax { get; set; }
		public double YMax { get; set; }
		public double ZMax { get; set; }
		public double MMax { get; set; }
		private bool IsEmpty => double.IsNaN(XMin) || double.IsNaN(YMin) || double.IsNaN(XMax) || double.IsNaN(YMax);
		private void Set(Envelope envelope) {
			XMin = envelope.XMin; YMin = envelope.YMin; ZMin = envelope.ZMin; MMin = envelope.MMin;
			XMax = envelope.XMax; YMax = envelope.YMax; ZMax = envelope.ZMax; MMax = envelope.MMax;
		}
		public void SetEmpty() => XMin = YMin = ZMin = MMin = XMax = YMax = ZMax = MMax = double.NaN;
		public void Union(Envelope other) {
			if (other.IsEmpty) return;
			if (IsEmpty) { Set(other); spatialReference ??= other.SpatialReference; return; }
			XMin = Math.Min(XMin, other.XMin); YMin = Math.Min(YMin, other.YMin); ZMin = Math.Min(ZMin, other.ZMin);
			XMax = Math.Max(XMax, other.XMax); YMax = Math.Max(YMax, other.YMax); ZMax = Math.Max(ZMax, other.ZMax);
			if (!double.IsNaN(other.MMin)) { MMin = double.IsNaN(MMin) ? other.MMin : Math.Min(MMin, other.MMin); MMax = double.IsNaN(MMax) ? other.MMax : Math.Max(MMax, other.MMax); }
		}
		// The envelope becomes the box of the two corners (in any order).
		public void SetXYCoords(Coordinate2D minCoord, Coordinate2D maxCoord) {
			XMin = Math.Min(minCoord.X, maxCoord.X); YMin = Math.Min(minCoord.Y, maxCoord.Y);
			XMax = Math.Max(minCoord.X, maxCoord.X); YMax = Math.Max(minCoord.Y, maxCoord.Y);
			if (double.IsNaN(ZMin)) ZMin = ZMax = 0;
		}
		// Grows (or shrinks) the envelope it builds about its centre, as Envelope.Expand.
		public void Expand(double dx, double dy, bool asRatio) => Set(ToGeometry().Expand(dx, dy, asRatio));
		public Envelope ToGeometry() => IsEmpty ? new Envelope(spatialReference, HasZ, HasM)
			: new Envelope(XMin, YMin, ZMin, XMax, YMax, ZMax, spatialReference, HasZ, HasM, MMin, MMax);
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
