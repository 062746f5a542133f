// Stand-in for the GIS host's SDK: the host's licensed products and extensions; the stand-in host licenses none, so it names none.
namespace ArcGIS.Core.Licensing {
	public enum LicenseCodes {
	}
}
