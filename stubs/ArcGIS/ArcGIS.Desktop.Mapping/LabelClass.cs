// Stand-in for the GIS host's SDK: a label class of a feature layer: its name, expression, visibility and scale range.
namespace ArcGIS.Desktop.Mapping {
	public class LabelClass {
		public string Name { get; set; }

		public string Expression { get; set; }

		public bool Visibility { get; set; }

		public double MinimumScale { get; private set; }

		public double MaximumScale { get; private set; }

		public void SetMinimumScale(double minimumScale) => MinimumScale = minimumScale;

		public void SetMaximumScale(double maximumScale) => MaximumScale = maximumScale;
	}
}
