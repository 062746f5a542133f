// Stand-in for the GIS host's SDK: the definition of a feature dataset.
namespace ArcGIS.Core.Data {
	public class FeatureDatasetDefinition : Definition {
		public FeatureDatasetDefinition(string name) : base(name) {
		}
	}
}
