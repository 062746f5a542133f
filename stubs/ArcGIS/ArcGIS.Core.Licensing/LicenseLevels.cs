// Stand-in for the GIS host's SDK: the levels of the host's licence.
namespace ArcGIS.Core.Licensing {
	public enum LicenseLevels {
		Basic,
		Standard,
		Advanced
	}
}
