// Stand-in for the GIS host's SDK: which property of a map member changed (or which one a contents view flags).
namespace ArcGIS.Desktop.Mapping {
	public enum MapMemberEventHint {
		None = 0,
		Name = 1,
		Visibility = 2,
		Selectable = 3,
		Editable = 4,
		Snappable = 5,
		DefinitionQuery = 6,
		DataSource = 7,
		Refresh = 8
	}
}
