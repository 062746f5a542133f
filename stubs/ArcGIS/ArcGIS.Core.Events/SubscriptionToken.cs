// Stand-in for the GIS host's SDK: the token handed back when a handler subscribes to a host event.
namespace ArcGIS.Core.Events {
	public class SubscriptionToken {
	}
}
