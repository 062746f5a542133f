// Stand-in for the GIS host's SDK: the definition of a feature dataset: its name and spatial reference.
namespace ArcGIS.Core.Data {
	public class FeatureDatasetDefinition : Definition {
		public override DatasetType GetDatasetType() => DatasetType.FeatureDataset;

		private readonly ArcGIS.Core.Geometry.SpatialReference _spatialReference;

		public FeatureDatasetDefinition(string name, ArcGIS.Core.Geometry.SpatialReference spatialReference = null) : base(name) {
			_spatialReference = spatialReference;
		}

		public ArcGIS.Core.Geometry.SpatialReference GetSpatialReference() => _spatialReference;
	}
}
