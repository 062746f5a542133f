// Stand-in for the GIS host's SDK: the selection settings of the application: the search tolerance of a click, in pixels (3 unless set).
namespace ArcGIS.Desktop.Mapping {
	public static class SelectionEnvironment {
		public static int SelectionTolerance { get; private set; } = 3;

		public static void SetSelectionTolerance(int tolerance) => SelectionTolerance = tolerance;
	}
}
