// Stand-in for the GIS host's SDK: the arguments of the event raised when a geoprocessing tool starts or ends.
using System;

namespace ArcGIS.Desktop.Core.Geoprocessing {
	public class GPExecuteToolEventArgs : EventArgs {
		public GPExecuteToolEventArgs(string toolName, bool isStarting, IGPResult result) {
			ToolName = toolName;
			IsStarting = isStarting;
			Result = result;
		}

		public string ToolName { get; }

		public bool IsStarting { get; }

		public IGPResult Result { get; }
	}
}
