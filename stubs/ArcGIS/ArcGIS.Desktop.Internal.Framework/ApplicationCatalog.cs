// Stand-in for the GIS host's SDK: the metadata of the host application's entry point; the stand-in's entry point declares
// none of the properties asked for.
namespace ArcGIS.Desktop.Internal.Framework {
	public class ApplicationCatalog {
		private static readonly ApplicationCatalog Current = new ApplicationCatalog();
		public static ApplicationCatalog Get() => Current;
		public bool HasAppEntryPointMetadataProperty(APEntryPointMetadataProperty property) => false;
	}
}
