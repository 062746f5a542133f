// Stand-in for the GIS host's SDK: a display unit format: its display name (the stand-in's maps have none, so none is made).
namespace ArcGIS.Desktop.Core.UnitFormats {
	public class DisplayUnitFormat {
		public string DisplayName { get; }
	}
}
