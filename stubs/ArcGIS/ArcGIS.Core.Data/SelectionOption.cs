// Stand-in for the GIS host's SDK: how many rows a selection takes.
namespace ArcGIS.Core.Data {
	public enum SelectionOption {
		Normal = 0,
		OnlyOne = 1,
		Empty = 2
	}
}
