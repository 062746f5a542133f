// Stand-in for the GIS host's SDK: builds a spatial reference from its well-known id or text, or from another spatial reference
// (its id, unit and text kept), with the xy tolerance and resolutions set on it; no projection engine stands behind it.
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

		private double? _xyTolerance, _xyResolution, _mResolution;

		public double XYTolerance {
			get => _xyTolerance ?? _spatialReference.XYTolerance;
			set => _xyTolerance = value;
		}

		public double XYResolution {
			get => _xyResolution ?? _spatialReference.XYResolution;
			set => _xyResolution = value;
		}

		public double MResolution {
			get => _mResolution ?? _spatialReference.MResolution;
			set => _mResolution = value;
		}

		public SpatialReference ToSpatialReference() =>
			XYTolerance != _spatialReference.XYTolerance || XYResolution != _spatialReference.XYResolution || MResolution != _spatialReference.MResolution
				? _spatialReference.With(XYTolerance, XYResolution, MResolution) : _spatialReference;

		public void Dispose() {
		}

		public static SpatialReference CreateSpatialReference(int wkid) =>
			wkid == SpatialReferences.WGS84.Wkid ? SpatialReferences.WGS84 : wkid == SpatialReferences.WebMercator.Wkid ? SpatialReferences.WebMercator : new SpatialReference(wkid);

		// Reads what SpatialReference.ToXml writes (its well-known id, else its text).
		public static SpatialReference FromXml(string xml) {
			var element = System.Xml.Linq.XElement.Parse(xml);
			var wkid = (int?)element.Element("WKID") ?? 0;
			var wkt = (string)element.Element("WKT");
			return wkid != 0 ? CreateSpatialReference(wkid) : CreateSpatialReference(wkt);
		}

		public static SpatialReference CreateSpatialReference(string wkt) => new SpatialReference(0, null, wkt);
	}
}
