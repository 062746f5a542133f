// Stand-in for the GIS host's SDK: a datastore: the datasets added to it are held and opened by name; datastores made on one
// path hold the same datasets.
using System;
using System.Collections.Generic;
using System.Linq;

namespace ArcGIS.Core.Data {
	public abstract class Datastore : IDisposable {
		private static readonly Dictionary<string, List<Dataset>> _byPath = new Dictionary<string, List<Dataset>>(StringComparer.OrdinalIgnoreCase);
		private readonly List<Dataset> _datasets;
		private readonly Connector _connector;

		protected Datastore(string path, Connector connector = null) {
			Path = path;
			_connector = connector;
			if (path == null) {
				_datasets = new List<Dataset>();
				return;
			}
			string key = System.IO.Path.TrimEndingDirectorySeparator(System.IO.Path.GetFullPath(path));
			lock (_byPath) {
				if (!_byPath.TryGetValue(key, out _datasets))
					_byPath[key] = _datasets = new List<Dataset>();
			}
		}

		public string Path { get; }

		// The connection it was made with (null when it was made on a plain path).
		public Connector GetConnector() => _connector;

		// A rooted path is an absolute (file) URI; .NET reads "/dir" as relative under RelativeOrAbsolute.
		public Uri GetPath() => Path == null ? null : Uri.TryCreate(Path, UriKind.Absolute, out var uri) ? uri : new Uri(Path, UriKind.RelativeOrAbsolute);

		public SQLSyntax GetSQLSyntax() => new SQLSyntax();

		// The path the datastore was made on.
		public string GetConnectionString() => Path;

		public void Add(Dataset dataset) => _datasets.Add(dataset);

		internal IEnumerable<Dataset> Datasets => _datasets;

		// The dataset at a path: one of that name (or that name less its extension) added to a datastore made on the folder above
		// it, or on a folder further up (a feature dataset's feature class); null when none was added.
		internal static Dataset Find(string path) {
			string full = System.IO.Path.TrimEndingDirectorySeparator(System.IO.Path.GetFullPath(path));
			string name = System.IO.Path.GetFileName(full);
			lock (_byPath) {
				for (string folder = System.IO.Path.GetDirectoryName(full); !string.IsNullOrEmpty(folder); folder = System.IO.Path.GetDirectoryName(folder)) {
					if (_byPath.TryGetValue(folder, out var datasets)) {
						var found = datasets.FirstOrDefault(dataset => string.Equals(dataset.GetName(), name, StringComparison.OrdinalIgnoreCase))
							?? datasets.FirstOrDefault(dataset => string.Equals(dataset.GetName(), System.IO.Path.GetFileNameWithoutExtension(name), StringComparison.OrdinalIgnoreCase));
						if (found != null) return found;
					}
				}
			}
			return null;
		}

		public T OpenDataset<T>(string name) where T : Dataset => _datasets.OfType<T>().FirstOrDefault(dataset => string.Equals(dataset.GetName(), name, StringComparison.OrdinalIgnoreCase)) ?? throw new InvalidOperationException($"No dataset named {name}.");

		public virtual void Dispose() {
		}
	}
}
