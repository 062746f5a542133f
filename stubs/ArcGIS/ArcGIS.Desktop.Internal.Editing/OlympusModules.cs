// Stand-in for the GIS host's SDK: the names of the host's own modules, by which FindModule looks them up. The host's editing module
// is not rebuilt and no add-in registers it, so FindModule hands back none for its id.
namespace ArcGIS.Desktop.Internal.Editing {
	public static class OlympusModules {
		public static class OlympusEdit {
			public static class OlympusEditModule {
				public const string ModuleID = "esri_editing_EditingModule";
			}
		}
	}
}
