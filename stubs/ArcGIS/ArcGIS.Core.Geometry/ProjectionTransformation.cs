// Stand-in for the GIS host's SDK: a transformation from one spatial reference to another, with the extent it is wanted over (held, not computed).
namespace ArcGIS.Core.Geometry {
	public class ProjectionTransformation {
		private ProjectionTransformation(SpatialReference inputSpatialReference, SpatialReference outputSpatialReference) {
			InputSpatialReference = inputSpatialReference;
			OutputSpatialReference = outputSpatialReference;
		}

		public SpatialReference InputSpatialReference { get; }

		public SpatialReference OutputSpatialReference { get; }

		public Envelope ExtentOfInterest { get; private set; }

		public static ProjectionTransformation Create(SpatialReference inputSpatialReference, SpatialReference outputSpatialReference) => new ProjectionTransformation(inputSpatialReference, outputSpatialReference);

		// The extent is held; the stand-in chooses nothing by it.
		public static ProjectionTransformation Create(SpatialReference inputSpatialReference, SpatialReference outputSpatialReference, Envelope extentOfInterest) =>
			new ProjectionTransformation(inputSpatialReference, outputSpatialReference) { ExtentOfInterest = extentOfInterest };
	}
}
