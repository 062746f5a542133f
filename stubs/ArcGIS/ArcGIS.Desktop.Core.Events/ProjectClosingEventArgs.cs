// Stand-in for the GIS host's SDK: the arguments of the event raised before a project closes.
using System;

namespace ArcGIS.Desktop.Core.Events {
	public class ProjectClosingEventArgs : EventArgs {
		public ProjectClosingEventArgs(Project project) {
			Project = project;
		}

		public Project Project { get; }

		public bool Cancel { get; set; }
	}
}
