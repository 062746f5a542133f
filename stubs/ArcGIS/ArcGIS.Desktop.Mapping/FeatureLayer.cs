// Stand-in for the GIS host's SDK: a layer of point, line or polygon features; its renderer is kept in its definition.
using ArcGIS.Core.CIM;
using ArcGIS.Core.Data;

namespace ArcGIS.Desktop.Mapping {
	public class FeatureLayer : BasicFeatureLayer {
		public FeatureLayer(FeatureClass featureClass = null) : base(featureClass) {
		}

		public FeatureClass GetFeatureClass() => (FeatureClass)GetTable();

		// The renderer kept in its definition (none until set).
		public CIMRenderer GetRenderer() => (GetDefinition() as CIMFeatureLayer)?.Renderer;

		public void SetRenderer(CIMRenderer renderer) {
			var definition = GetDefinition() as CIMFeatureLayer ?? new CIMFeatureLayer { Name = Name };
			definition.Renderer = renderer;
			SetDefinition(definition);
		}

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
