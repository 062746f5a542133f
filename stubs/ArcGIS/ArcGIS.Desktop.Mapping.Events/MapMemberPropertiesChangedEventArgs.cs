// Stand-in for the GIS host's SDK: the arguments of a map member properties event: the members and which of their properties changed.
using System;
using System.Collections.Generic;

namespace ArcGIS.Desktop.Mapping.Events {
	public class MapMemberPropertiesChangedEventArgs : EventArgs {
		public MapMemberPropertiesChangedEventArgs(IEnumerable<MapMember> mapMembers, IEnumerable<MapMemberEventHint> eventHints) {
			MapMembers = new List<MapMember>(mapMembers);
			EventHints = new List<MapMemberEventHint>(eventHints);
		}

		public IReadOnlyList<MapMember> MapMembers { get; }

		public IReadOnlyList<MapMemberEventHint> EventHints { get; }
	}
}
