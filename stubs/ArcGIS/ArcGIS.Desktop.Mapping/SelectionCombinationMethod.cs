// Stand-in for the GIS host's SDK: how a new selection combines with the current one.
namespace ArcGIS.Desktop.Mapping {
	public enum SelectionCombinationMethod {
		New = 0,
		Add = 1,
		Subtract = 2,
		And = 3,
		XOR = 4
	}
}
