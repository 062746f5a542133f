// Stand-in for the GIS host's SDK: a spatial reference, known by its well-known id or text and the unit it was given;
// its tolerances are the host's defaults.
namespace ArcGIS.Core.Geometry {
	public class SpatialReference {
		internal SpatialReference(int wkid, Unit unit = null, string wkt = null) { Wkid = wkid; Unit = unit; Wkt = wkt; }
		public int Wkid { get; }
		public string Wkt { get; }
		public Unit Unit { get; }
		public bool IsGeographic => Unit is AngularUnit;
		public bool IsProjected => Unit is LinearUnit;
		// Known by neither a well-known id nor a text.
		public bool IsUnknown => Wkid == 0 && string.IsNullOrEmpty(Wkt);
		// The geographic coordinate system: a geographic spatial reference is its own; the stand-in knows no other's (null).
		public SpatialReference Gcs => IsGeographic ? this : null;
		public double XYTolerance => IsGeographic ? 8.983152841195215E-09 : 0.001;
		public double ZTolerance => 0.001;
	}
}
