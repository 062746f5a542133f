// Stand-in for the GIS host's SDK: the arguments of a project event.
using System;

namespace ArcGIS.Desktop.Core.Events {
	public class ProjectEventArgs : EventArgs {
		public ProjectEventArgs(Project project) {
			Project = project;
		}

		public Project Project { get; }
	}
}
