// Stand-in for the GIS host's SDK: the arguments of the event raised when the active tool changes.
using System;

namespace ArcGIS.Desktop.Framework.Events {
	public class ToolEventArgs : EventArgs {
		public ToolEventArgs(string previousID, string currentID) {
			PreviousID = previousID;
			CurrentID = currentID;
		}

		public string PreviousID { get; }

		public string CurrentID { get; }
	}
}
