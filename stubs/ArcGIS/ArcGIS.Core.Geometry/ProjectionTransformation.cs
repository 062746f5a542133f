// Stand-in for the GIS host's SDK: a transformation from one spatial reference to another (held, not computed).
namespace ArcGIS.Core.Geometry {
	public class ProjectionTransformation {
		private ProjectionTransformation(SpatialReference inputSpatialReference, SpatialReference outputSpatialReference) {
			InputSpatialReference = inputSpatialReference;
			OutputSpatialReference = outputSpatialReference;
		}

		public SpatialReference InputSpatialReference { get; }

		public SpatialReference OutputSpatialReference { get; }

		public static ProjectionTransformation Create(SpatialReference inputSpatialReference, SpatialReference outputSpatialReference) => new ProjectionTransformation(inputSpatialReference, outputSpatialReference);
	}
}
