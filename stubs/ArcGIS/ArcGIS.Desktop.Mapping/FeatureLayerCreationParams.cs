// Stand-in for the GIS host's SDK: a feature layer to be created on a feature class.
using ArcGIS.Core.Data;

namespace ArcGIS.Desktop.Mapping {
	public class FeatureLayerCreationParams : LayerCreationParams {
		public FeatureLayerCreationParams(FeatureClass featureClass) {
			FeatureClass = featureClass;
		}

		public FeatureClass FeatureClass { get; }
	}
}
