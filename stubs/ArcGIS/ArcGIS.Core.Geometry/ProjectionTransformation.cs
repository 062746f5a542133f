// Stand-in for the GIS host's SDK: a transformation from one spatial reference to another, with the extent it is wanted over or the
// datum transformation it goes through (held, not computed).
using System.Collections.Generic;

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

		public DatumTransformation Transformation { get; private set; }

		public static ProjectionTransformation Create(SpatialReference inputSpatialReference, SpatialReference outputSpatialReference, DatumTransformation transformation) =>
			new ProjectionTransformation(inputSpatialReference, outputSpatialReference) { Transformation = transformation };

		// The transformations from one spatial reference to the other, at most the number asked (-1: all). The stand-in knows no datum
		// transformation: where both share a geographic coordinate system, the one projection without one; else none.
		public static List<ProjectionTransformation> FindTransformations(SpatialReference inputSpatialReference, SpatialReference outputSpatialReference,
			Envelope extentOfInterest, int numResults, bool includeVertical) {
			var found = new List<ProjectionTransformation>();
			if (numResults != 0 && inputSpatialReference?.Gcs != null && SpatialReference.AreEqual(inputSpatialReference.Gcs, outputSpatialReference?.Gcs))
				found.Add(Create(inputSpatialReference, outputSpatialReference, extentOfInterest));
			return found;
		}
	}
}
