// Stand-in for the GIS host's SDK: a message of a geoprocessing tool run.
namespace ArcGIS.Desktop.Core.Geoprocessing {
	public interface IGPMessage {
		GPMessageType Type { get; }

		string Text { get; }

		int ErrorCode { get; }
	}
}
