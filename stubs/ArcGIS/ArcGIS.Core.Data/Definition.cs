// Stand-in for the GIS host's SDK: the definition (schema) of a dataset: its name and kind.
namespace ArcGIS.Core.Data {
	public class Definition : System.IDisposable {
		private readonly DatasetType _datasetType;

		public Definition(string name) : this(name, DatasetType.Unknown) {
		}

		internal Definition(string name, DatasetType datasetType) {
			Name = name;
			_datasetType = datasetType;
		}

		// The kind of dataset the definition is of.
		public virtual DatasetType GetDatasetType() => _datasetType;

		public string Name { get; }

		public string GetName() => Name;

		public void Dispose() {
		}
	}
}
