// Stand-in for the GIS host's SDK: the points of a geometry, in order.
using System.Collections;
using System.Collections.Generic;

namespace ArcGIS.Core.Geometry {
	public sealed class ReadOnlyPointCollection : IReadOnlyList<MapPoint> {
		private readonly IReadOnlyList<MapPoint> points;
		internal ReadOnlyPointCollection(IReadOnlyList<MapPoint> points) { this.points = points; }
		public MapPoint this[int index] => points[index];
		public int Count => points.Count;
		// The given collection (made where it is null) is emptied, then holds the points of the range.
		public void Copy(int startIndex, int count, ref ICollection<MapPoint> points) {
			points ??= new List<MapPoint>(count);
			points.Clear();
			for (int i = startIndex; i < startIndex + count; i++) points.Add(this.points[i]);
		}
		public IEnumerator<MapPoint> GetEnumerator() => points.GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}
}
