// Stand-in for the GIS host's SDK: an axis-aligned box; an empty one has no corners.
using System;
using System.Collections.Generic;

namespace ArcGIS.Core.Geometry {
	public sealed class Envelope : Geometry {
		internal Envelope(SpatialReference spatialReference, bool hasZ = false, bool hasM = false) : base(spatialReference, hasZ, hasM) { }
		internal Envelope(double xMin, double yMin, double zMin, double xMax, double yMax, double zMax, SpatialReference spatialReference,
			bool hasZ = false, bool hasM = false, double mMin = double.NaN, double mMax = double.NaN) : base(spatialReference, hasZ, hasM) {
			XMin = xMin; YMin = yMin; ZMin = zMin; XMax = xMax; YMax = yMax; ZMax = zMax; MMin = mMin; MMax = mMax; empty = false;
		}
		private readonly bool empty = true;
		public double XMin { get; } = double.NaN;
		public double YMin { get; } = double.NaN;
		public double ZMin { get; } = double.NaN;
		public double XMax { get; } = double.NaN;
		public double YMax { get; } = double.NaN;
		public double ZMax { get; } = double.NaN;
		// The range of m values (NaN without m).
		public double MMin { get; } = double.NaN;
		public double MMax { get; } = double.NaN;
		public Envelope Expand(double dx, double dy, bool asRatio) {
			if (empty) return this;
			if (asRatio) { dx = Width * (dx - 1) / 2; dy = Height * (dy - 1) / 2; }
			return new Envelope(XMin - dx, YMin - dy, ZMin, XMax + dx, YMax + dy, ZMax, SpatialReference, HasZ, HasM, MMin, MMax);
		}
		public MapPoint Center => new MapPoint((XMin + XMax) / 2, (YMin + YMax) / 2, (ZMin + ZMax) / 2, HasZ, SpatialReference);
		// The box both cover; empty where they don't overlap.
		public Envelope Intersection(Envelope other) {
			if (empty || other.IsEmpty) return new Envelope(SpatialReference);
			double xMin = Math.Max(XMin, other.XMin), yMin = Math.Max(YMin, other.YMin), xMax = Math.Min(XMax, other.XMax), yMax = Math.Min(YMax, other.YMax);
			return xMin > xMax || yMin > yMax ? new Envelope(SpatialReference)
				: new Envelope(xMin, yMin, Math.Max(ZMin, other.ZMin), xMax, yMax, Math.Min(ZMax, other.ZMax), SpatialReference);
		}
		// The box that covers both.
		public Envelope Union(Envelope other) {
			var builder = new EnvelopeBuilderEx(this);
			builder.Union(other);
			return builder.ToGeometry();
		}
		public double Width => XMax - XMin;
		public double Height => YMax - YMin;
		public override GeometryType GeometryType => GeometryType.Envelope;
		public override Envelope Extent => this;
		internal override IReadOnlyList<MapPoint> Vertices => empty ? new MapPoint[0] : new[] {
			new MapPoint(XMin, YMin, ZMin, true, SpatialReference), new MapPoint(XMax, YMin, ZMin, true, SpatialReference),
			new MapPoint(XMax, YMax, ZMax, true, SpatialReference), new MapPoint(XMin, YMax, ZMax, true, SpatialReference) };
	}
}
