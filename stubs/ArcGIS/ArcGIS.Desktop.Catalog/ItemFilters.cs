// Stand-in for the GIS host's SDK: the names of the browse filters of the host's item dialogs.
namespace ArcGIS.Desktop.Catalog {
	public static class ItemFilters {
		public const string workspaces_all = "esri_browseDialogFilters_workspaces_all";
		public const string geodatabases = "esri_browseDialogFilters_geodatabases";
		public const string featureClasses_all = "esri_browseDialogFilters_featureClasses_all";
		public const string composite_addToMap = "esri_browseDialogFilters_composite_addToMap";
		public const string folders = "esri_browseDialogFilters_folders";
	}
}
