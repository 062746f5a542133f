// Stand-in for the GIS host's SDK: whether an edit operation can be undone step by step.
namespace ArcGIS.Desktop.Editing {
	public enum EditOperationType {
		Long = 0,
		Short = 1
	}
}
