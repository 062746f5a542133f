// Stand-in for the GIS host's SDK: the arguments of a completed edit: its kind and the object ids modified and deleted per map member.
using System;
using System.Collections.Generic;
using ArcGIS.Desktop.Mapping;

namespace ArcGIS.Desktop.Editing.Events {
	public class EditCompletedEventArgs : EventArgs {
		public EditCompletedEventArgs(EditCompletedType completedType) {
			CompletedType = completedType;
		}

		public EditCompletedType CompletedType { get; }

		public Dictionary<MapMember, List<long>> Modifies { get; } = new Dictionary<MapMember, List<long>>();

		public Dictionary<MapMember, List<long>> Deletes { get; } = new Dictionary<MapMember, List<long>>();
	}
}
