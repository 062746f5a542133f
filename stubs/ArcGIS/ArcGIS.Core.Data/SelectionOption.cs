// Stand-in for the GIS host's SDK: how many rows a selection takes (OnlyIDs: all, by id only).
namespace ArcGIS.Core.Data {
	public enum SelectionOption {
		Normal = 0,
		OnlyOne = 1,
		Empty = 2,
		OnlyIDs = 3
	}
}
