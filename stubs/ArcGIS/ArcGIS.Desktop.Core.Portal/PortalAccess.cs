// Stand-in for the GIS host's SDK: who may see a portal item.
namespace ArcGIS.Desktop.Core.Portal {
	public enum PortalAccess {
		Private,
		Organization,
		Public
	}
}
