// Stand-in for the GIS host's SDK: a feature dataset of a geodatabase: the datasets added to it are opened by name.
namespace ArcGIS.Core.Data {
	public class FeatureDataset : Dataset {
		private readonly FeatureDatasetDefinition _definition;

		public FeatureDataset(Datastore datastore, FeatureDatasetDefinition definition) : base(datastore) {
			_definition = definition;
		}

		public override string GetName() => _definition.GetName();

		public override FeatureDatasetDefinition GetDefinition() => _definition;

		private readonly System.Collections.Generic.List<Dataset> _datasets = new System.Collections.Generic.List<Dataset>();

		// The datasets added to the feature dataset, opened by name.
		public void Add(Dataset dataset) {
			_datasets.Add(dataset);
			if (dataset is FeatureClass featureClass) featureClass.FeatureDataset = this;
		}

		public T OpenDataset<T>(string name) where T : Dataset =>
			System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.OfType<T>(_datasets), dataset => string.Equals(dataset.GetName(), name, System.StringComparison.OrdinalIgnoreCase))
			?? throw new ArcGIS.Core.Data.Exceptions.GeodatabaseException($"No dataset named {name}.");
	}
}
