// Stand-in for the GIS host's SDK: the kinds of geoprocessing messages.
namespace ArcGIS.Desktop.Core.Geoprocessing {
	public enum GPMessageType {
		Informative = 0,
		Process = 1,
		Warning = 50,
		Error = 100,
		Empty = 101,
		GDBError = 102,
		ProcessDefinition = 200,
		ProcessStart = 201,
		ProcessStop = 202,
		Abort = 300
	}
}
