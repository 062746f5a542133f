// Stand-in for the GIS host's SDK: a spatial reference, known by its well-known id or text, the unit and name it was given (else
// the name its text gives, else "Unknown"); its tolerance and resolutions are the host's defaults unless a builder set them.
using System.Text.RegularExpressions;

namespace ArcGIS.Core.Geometry {
	public class SpatialReference {
		private readonly string _name;
		internal SpatialReference(int wkid, Unit unit = null, string wkt = null, string name = null) { Wkid = wkid; Unit = unit; Wkt = wkt; _name = name; }
		public int Wkid { get; }
		// The stand-in knows no later id than the one given.
		public int LatestWkid => Wkid;
		public string Wkt { get; }
		public string Name => _name ?? (Wkt != null && Regex.Match(Wkt, "\"([^\"]*)\"") is { Success: true } m ? m.Groups[1].Value : "Unknown");
		public Unit Unit { get; }
		// The unit of z values: the stand-in holds no vertical coordinate system, so none.
		public Unit ZUnit => null;
		public bool IsGeographic => Unit is AngularUnit;
		public bool IsProjected => Unit is LinearUnit;
		// Known by neither a well-known id nor a text.
		public bool IsUnknown => Wkid == 0 && string.IsNullOrEmpty(Wkt);
		// The geographic coordinate system: a geographic spatial reference is its own; the stand-in knows no other's (null).
		public SpatialReference Gcs => IsGeographic ? this : null;
		public int GcsWkid => Gcs?.Wkid ?? 0;
		private double? _xyTolerance, _xyResolution, _mResolution;
		public double XYTolerance => _xyTolerance ?? (IsGeographic ? 8.983152841195215E-09 : 0.001);
		// A copy with other tolerance and resolutions (SpatialReferenceBuilder).
		internal SpatialReference With(double xyTolerance, double xyResolution, double mResolution) =>
			new SpatialReference(Wkid, Unit, Wkt, _name) { _xyTolerance = xyTolerance, _xyResolution = xyResolution, _mResolution = mResolution };
		public double ZTolerance => 0.001;
		public double MTolerance => 0.001;
		// The datum its WKT names (none without a WKT).
		public Datum Datum => Wkt != null && Regex.Match(Wkt, "DATUM\\[\"([^\"]*)\"") is { Success: true } d ? new Datum(d.Groups[1].Value) : null;
		// The stand-in's XML of a spatial reference: its well-known id and text (SpatialReferenceBuilder.FromXml reads it).
		public string ToXml() => new System.Xml.Linq.XElement("SpatialReference",
			Wkid != 0 ? new System.Xml.Linq.XElement("WKID", Wkid) : null, Wkt != null ? new System.Xml.Linq.XElement("WKT", Wkt) : null).ToString();
		// The same well-known id, or (with none) the same text, and when asked the same xy tolerance; both null are equal. The stand-in
		// holds no vertical coordinate system, so that flag changes nothing.
		public static bool AreEqual(SpatialReference spatialReference1, SpatialReference spatialReference2, bool compareVerticalCoordinateSystems = false, bool compareTolerances = false) =>
			spatialReference1 == null || spatialReference2 == null ? spatialReference1 == spatialReference2
				: (spatialReference1.Wkid != 0 || spatialReference2.Wkid != 0 ? spatialReference1.Wkid == spatialReference2.Wkid
				: spatialReference1.Wkt == spatialReference2.Wkt)
				&& (!compareTolerances || spatialReference1.XYTolerance == spatialReference2.XYTolerance);
		// A tenth of the xy tolerance, unless a builder set it.
		public double XYResolution => _xyResolution ?? XYTolerance / 10;
		// The resolution of m values: the host's default (0.0001) unless a builder set it.
		public double MResolution => _mResolution ?? 0.0001;
	}
}
