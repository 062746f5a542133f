// Stand-in for the GIS host's SDK: a datastore: the datasets added to it are held and opened by name.
using System;
using System.Collections.Generic;
using System.Linq;

namespace ArcGIS.Core.Data {
	public abstract class Datastore : IDisposable {
		private readonly List<Dataset> _datasets = new List<Dataset>();

		protected Datastore(string path) {
			Path = path;
		}

		public string Path { get; }

		public Uri GetPath() => Path == null ? null : new Uri(Path, UriKind.RelativeOrAbsolute);

		public void Add(Dataset dataset) => _datasets.Add(dataset);

		internal IEnumerable<Dataset> Datasets => _datasets;

		public T OpenDataset<T>(string name) where T : Dataset => _datasets.OfType<T>().FirstOrDefault(dataset => string.Equals(dataset.GetName(), name, StringComparison.OrdinalIgnoreCase)) ?? throw new InvalidOperationException($"No dataset named {name}.");

		public void Dispose() {
		}
	}
}
