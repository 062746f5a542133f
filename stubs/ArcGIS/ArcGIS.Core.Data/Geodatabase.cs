// Stand-in for the GIS host's SDK: a geodatabase at a path; its datasets are the ones added to it.
namespace ArcGIS.Core.Data {
	public class Geodatabase : Datastore {
		public Geodatabase(string path) : base(path) {
		}
	}
}
