// Stand-in for the GIS host's SDK: the parts of a polyline or polygon, in order.
using System.Collections;
using System.Collections.Generic;

namespace ArcGIS.Core.Geometry {
	public sealed class ReadOnlyPartCollection : IReadOnlyList<ReadOnlySegmentCollection> {
		private readonly IReadOnlyList<ReadOnlySegmentCollection> parts;
		internal ReadOnlyPartCollection(IReadOnlyList<ReadOnlySegmentCollection> parts) { this.parts = parts; }
		public ReadOnlySegmentCollection this[int index] => parts[index];
		public int Count => parts.Count;
		public IEnumerator<ReadOnlySegmentCollection> GetEnumerator() => parts.GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}
}
