// Stand-in for the GIS host's SDK: a multipatch, the points it was built from and where each patch's points start.
using System.Collections.Generic;

namespace ArcGIS.Core.Geometry {
	public sealed class Multipatch : Geometry {
		private readonly IReadOnlyList<int> patchStarts;
		internal Multipatch(IReadOnlyList<MapPoint> points, IReadOnlyList<int> patchStarts, bool hasZ, bool hasM, SpatialReference spatialReference) : base(spatialReference, hasZ, hasM) {
			Points = new ReadOnlyPointCollection(points);
			this.patchStarts = patchStarts;
		}
		public ReadOnlyPointCollection Points { get; }
		public int PatchCount => patchStarts.Count;
		public int GetPatchStartPointIndex(int patchIndex) => patchStarts[patchIndex];
		public int GetPatchPointCount(int patchIndex) => (patchIndex + 1 < patchStarts.Count ? patchStarts[patchIndex + 1] : Points.Count) - patchStarts[patchIndex];
		public override GeometryType GeometryType => GeometryType.Multipatch;
		internal override IReadOnlyList<MapPoint> Vertices => Points;
	}
}
