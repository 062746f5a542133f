// Stand-in for the GIS host's SDK: an element of a layout, known by its name.
namespace ArcGIS.Desktop.Layouts {
	public class Element {
		public Element(string name) {
			Name = name;
		}

		public string Name { get; }
	}
}
