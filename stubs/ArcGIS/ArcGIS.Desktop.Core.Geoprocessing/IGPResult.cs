// Stand-in for the GIS host's SDK: the result of a geoprocessing tool run.
using System.Collections.Generic;

namespace ArcGIS.Desktop.Core.Geoprocessing {
	public interface IGPResult {
		string ReturnValue { get; }

		bool IsFailed { get; }

		bool IsCanceled { get; }

		IEnumerable<IGPMessage> Messages { get; }
	}
}
