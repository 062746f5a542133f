// Stand-in for the GIS host's SDK: builds a spatial reference from its well-known id or text, or from another spatial reference
// (its id, unit and text kept); no projection engine stands behind it.
using System;

namespace ArcGIS.Core.Geometry {
	public sealed class SpatialReferenceBuilder : IDisposable {
		private readonly SpatialReference _spatialReference;

		public SpatialReferenceBuilder(string wkt) {
			_spatialReference = CreateSpatialReference(wkt);
		}

		public SpatialReferenceBuilder(SpatialReference spatialReference) {
			_spatialReference = spatialReference;
		}

		public SpatialReference ToSpatialReference() => _spatialReference;

		public void Dispose() {
		}

		public static SpatialReference CreateSpatialReference(int wkid) =>
			wkid == SpatialReferences.WGS84.Wkid ? SpatialReferences.WGS84 : new SpatialReference(wkid);

		public static SpatialReference CreateSpatialReference(string wkt) => new SpatialReference(0, null, wkt);
	}
}
