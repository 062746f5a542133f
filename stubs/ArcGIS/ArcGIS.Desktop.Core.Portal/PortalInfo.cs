// Stand-in for the GIS host's SDK: the information of a portal: its organisation's name (held; the host's part sets it).
namespace ArcGIS.Desktop.Core.Portal {
	public class PortalInfo {
		public string OrganizationName { get; set; }
	}
}
