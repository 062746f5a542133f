// Stand-in for the GIS host's SDK: the definition (schema) of a dataset.
namespace ArcGIS.Core.Data {
	public class Definition {
		public Definition(string name) {
			Name = name;
		}

		public string Name { get; }

		public string GetName() => Name;
	}
}
