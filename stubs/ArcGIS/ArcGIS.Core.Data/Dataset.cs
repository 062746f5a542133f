// Stand-in for the GIS host's SDK: a dataset of a datastore: its name and definition.
using System;

namespace ArcGIS.Core.Data {
	public abstract class Dataset : IDisposable {
		protected Dataset(Datastore datastore) {
			Datastore = datastore;
		}

		public Datastore Datastore { get; }

		public abstract string GetName();

		public Datastore GetDatastore() => Datastore;

		public void Dispose() {
		}
	}
}
