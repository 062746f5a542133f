// Stand-in for the GIS host's SDK: the definition (schema) of a dataset.
namespace ArcGIS.Core.Data {
	public class Definition : System.IDisposable {
		public Definition(string name) {
			Name = name;
		}

		public string Name { get; }

		public string GetName() => Name;

		public void Dispose() {
		}
	}
}
