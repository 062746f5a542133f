// Stand-in for the GIS host's SDK: the properties the host application's entry point can declare.
namespace ArcGIS.Desktop.Internal.Framework {
	public enum APEntryPointMetadataProperty { CanShowLeftPanel }
}
