// Stand-in for the GIS host's SDK: the host's active states (condition ids).
using System.Collections.Generic;

namespace ArcGIS.Desktop.Framework {
	public class FrameworkState {
		private readonly HashSet<string> _active = new HashSet<string>();

		public bool Contains(string stateId) => _active.Contains(stateId);

		public void Activate(string stateId) => _active.Add(stateId);

		public void Deactivate(string stateId) => _active.Remove(stateId);
	}
}
