// Stand-in for the GIS host's SDK: the kinds of portal items the parts name.
namespace ArcGIS.Desktop.Core.Portal {
	public enum PortalItemType {
		WebMap
	}
}
