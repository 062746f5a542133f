// Stand-in for the GIS host's SDK: whether a selection holds object ids or global ids.
namespace ArcGIS.Core.Data {
	public enum SelectionType {
		ObjectID = 0,
		GlobalID = 1
	}
}
