// Stand-in for the GIS host's SDK: a dataset of a datastore: its name, definition and a handle of its own; it holds no metadata.
using System;
using System.Collections.Generic;
using System.Threading;

namespace ArcGIS.Core.Data {
	public abstract class Dataset : IDisposable {
		private static long _lastHandle;

		protected Dataset(Datastore datastore) {
			Datastore = datastore;
			Handle = new IntPtr(Interlocked.Increment(ref _lastHandle));
		}

		public Datastore Datastore { get; }

		// One value per dataset object.
		public IntPtr Handle { get; }

		public abstract string GetName();

		public Datastore GetDatastore() => Datastore;

		// Its datastore's path, then its name.
		public virtual Uri GetPath() {
			string path = System.IO.Path.Combine(Datastore?.Path ?? string.Empty, GetName());
			return Uri.TryCreate(path, UriKind.Absolute, out var uri) ? uri : new Uri(path, UriKind.RelativeOrAbsolute);
		}

		// A definition named as the dataset, of no known kind, unless the dataset has its own.
		public virtual Definition GetDefinition() => new Definition(GetName());

		// The dataset's metadata as key/value pairs: none is held.
		public IEnumerable<Tuple<string, string>> GetMxDictionary() => new Tuple<string, string>[0];

		public void Dispose() {
		}
	}
}
