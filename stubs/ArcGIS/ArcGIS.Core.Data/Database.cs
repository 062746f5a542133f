// Stand-in for the GIS host's SDK: a database as a datastore; its datasets are the ones added to it (nothing is queried).
namespace ArcGIS.Core.Data {
	public class Database : Datastore {
		public Database(string path) : base(path) {
		}

		public Database(SQLiteConnectionPath connectionPath) : base(connectionPath.Path.LocalPath, connectionPath) {
		}

		// The host stores a feature class's extent and recomputes it here; the stand-in computes extents from the rows when asked, so there is nothing to do.
		public void RefreshExtent(FeatureClass featureClass) {
		}
	}
}
