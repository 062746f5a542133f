// Stand-in for the GIS host's SDK: the callback a geoprocessing tool run reports its events to (an event name and its value).
namespace ArcGIS.Desktop.Core.Geoprocessing {
	public delegate void GPToolExecuteEventHandler(string eventName, object o);
}
