// Stand-in for the GIS host's SDK: a label class of a feature layer: its name and expression.
namespace ArcGIS.Desktop.Mapping {
	public class LabelClass {
		public string Name { get; set; }

		public string Expression { get; set; }

		public bool Visibility { get; set; }
	}
}
