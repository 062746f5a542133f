// Stand-in for the GIS host's SDK: a display unit format: its display name (held; the host's part sets it).
namespace ArcGIS.Desktop.Core.UnitFormats {
	public class DisplayUnitFormat {
		public string DisplayName { get; set; }
	}
}
