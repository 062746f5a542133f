// Stand-in for the GIS host's SDK: a layer of point, line or polygon features.
using ArcGIS.Core.Data;

namespace ArcGIS.Desktop.Mapping {
	public class FeatureLayer : BasicFeatureLayer {
		public FeatureLayer(FeatureClass featureClass = null) : base(featureClass) {
		}

		public FeatureClass GetFeatureClass() => (FeatureClass)GetTable();

		// Nothing is drawn, so nothing is cached.
		public void ClearDisplayCache() {
		}
	}
}
