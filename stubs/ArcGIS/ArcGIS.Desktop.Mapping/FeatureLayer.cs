// Stand-in for the GIS host's SDK: a layer of point, line or polygon features.
using ArcGIS.Core.Data;

namespace ArcGIS.Desktop.Mapping {
	public class FeatureLayer : BasicFeatureLayer {
		public FeatureLayer(FeatureClass featureClass = null) : base(featureClass) {
		}

		public FeatureClass GetFeatureClass() => (FeatureClass)GetTable();

		public bool IsLabelVisible { get; private set; }

		public void SetLabelVisibility(bool visibility) => IsLabelVisible = visibility;

		// Its label classes (none unless the stand-in is given some).
		public System.Collections.ObjectModel.ReadOnlyObservableCollection<LabelClass> LabelClasses { get; } =
			new System.Collections.ObjectModel.ReadOnlyObservableCollection<LabelClass>(new System.Collections.ObjectModel.ObservableCollection<LabelClass>());

		// Nothing is drawn, so nothing is cached.
		public void ClearDisplayCache() {
		}
	}
}
