// Stand-in for the GIS host's SDK: builds envelopes from the corners it is given.
namespace ArcGIS.Core.Geometry {
	public static class EnvelopeBuilderEx {
		public static Envelope CreateEnvelope(SpatialReference spatialReference = null) => new Envelope(spatialReference);
		public static Envelope CreateEnvelope(Coordinate3D min, Coordinate3D max, SpatialReference spatialReference = null) =>
			new Envelope(min.X, min.Y, min.Z, max.X, max.Y, max.Z, spatialReference);
	}
}
