// Stand-in for the GIS host's SDK: a feature dataset of a geodatabase.
namespace ArcGIS.Core.Data {
	public class FeatureDataset : Dataset {
		private readonly FeatureDatasetDefinition _definition;

		public FeatureDataset(Datastore datastore, FeatureDatasetDefinition definition) : base(datastore) {
			_definition = definition;
		}

		public override string GetName() => _definition.GetName();

		public FeatureDatasetDefinition GetDefinition() => _definition;
	}
}
