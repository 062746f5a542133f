// Stand-in for the GIS host's SDK: the base class of geometries; holds its spatial reference and its vertices.
using System.Collections.Generic;
using System.Linq;

namespace ArcGIS.Core.Geometry {
	public abstract class Geometry {
		protected Geometry(SpatialReference spatialReference) { SpatialReference = spatialReference; }
		public SpatialReference SpatialReference { get; }
		public abstract GeometryType GeometryType { get; }
		internal abstract IReadOnlyList<MapPoint> Vertices { get; }
		public bool IsEmpty => Vertices.Count == 0;
		public virtual Envelope Extent => IsEmpty ? new Envelope(SpatialReference) : new Envelope(
			Vertices.Min(p => p.X), Vertices.Min(p => p.Y), Vertices.Min(p => p.Z),
			Vertices.Max(p => p.X), Vertices.Max(p => p.Y), Vertices.Max(p => p.Z), SpatialReference);
	}
}
