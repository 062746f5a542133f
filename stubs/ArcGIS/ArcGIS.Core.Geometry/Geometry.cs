// Stand-in for the GIS host's SDK: the base class of geometries; holds its spatial reference and its vertices.
using System.Collections.Generic;
using System.Linq;

namespace ArcGIS.Core.Geometry {
	public abstract class Geometry {
		protected Geometry(SpatialReference spatialReference, bool hasZ = false, bool hasM = false) {
			SpatialReference = spatialReference; HasZ = hasZ; HasM = hasM;
		}
		public SpatialReference SpatialReference { get; }
		public bool HasZ { get; }
		public bool HasM { get; }
		// Whether its vertices carry ids (set by the builder that made it; the stand-in keeps no ids).
		public bool HasID { get; internal set; }
		public abstract GeometryType GeometryType { get; }

		// The geometry's JSON, as GeometryEngine.ExportToJson writes it.
		public string ToJson() => GeometryJson.Write(this);

		// 0 for points, 1 for lines, 2 for areas, 3 for a multipatch.
		public GeometryDimensionType GetDimensionType() => GeometryType switch {
			GeometryType.Point or GeometryType.Multipoint => GeometryDimensionType.EsriGeometry0Dimension,
			GeometryType.Polyline => GeometryDimensionType.EsriGeometry1Dimension,
			GeometryType.Polygon or GeometryType.Envelope => GeometryDimensionType.EsriGeometry2Dimension,
			GeometryType.Multipatch => GeometryDimensionType.EsriGeometry3Dimension,
			_ => throw new System.NotSupportedException("The stand-in knows no dimension for a " + GeometryType + "."),
		};
		internal abstract IReadOnlyList<MapPoint> Vertices { get; }
		public bool IsEmpty => Vertices.Count == 0;
		public int PointCount => Vertices.Count;
		public Geometry Clone() => (Geometry)MemberwiseClone();
		// The same kind, z-awareness and vertices (x, y, z), in the same order.
		public virtual bool IsEqual(Geometry other) => other != null && other.GeometryType == GeometryType && other.HasZ == HasZ
			&& other.Vertices.Count == Vertices.Count && Vertices.Zip(other.Vertices, (a, b) => a.X == b.X && a.Y == b.Y && a.Z == b.Z).All(same => same);
		public virtual Envelope Extent => IsEmpty ? new Envelope(SpatialReference) : new Envelope(
			Vertices.Min(p => p.X), Vertices.Min(p => p.Y), Vertices.Min(p => p.Z),
			Vertices.Max(p => p.X), Vertices.Max(p => p.Y), Vertices.Max(p => p.Z), SpatialReference);
	}
}
