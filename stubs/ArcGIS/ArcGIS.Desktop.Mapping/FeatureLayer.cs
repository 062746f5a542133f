// Stand-in for the GIS host's SDK: a layer of point, line or polygon features; its renderer is kept in its definition, whether its symbols scale with the map's reference scale is held.
using ArcGIS.Core.CIM;
using ArcGIS.Core.Data;

namespace ArcGIS.Desktop.Mapping {
	public class FeatureLayer : BasicFeatureLayer {
		// A new feature layer has one label class, as the host gives it.
		public FeatureLayer(FeatureClass featureClass = null) : base(featureClass) {
			_labelClasses.Add(new LabelClass { Name = "Default", Visibility = true });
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

		private bool _scaleSymbols;
		public void SetScaleSymbols(bool scaleSymbols) => _scaleSymbols = scaleSymbols;
		public bool GetScaleSymbols() => _scaleSymbols;

		private readonly System.Collections.ObjectModel.ObservableCollection<LabelClass> _labelClasses = new System.Collections.ObjectModel.ObservableCollection<LabelClass>();

		// Its label classes (the first one it was made with, then those added).
		private System.Collections.ObjectModel.ReadOnlyObservableCollection<LabelClass> _readOnlyLabelClasses;

		public System.Collections.ObjectModel.ReadOnlyObservableCollection<LabelClass> LabelClasses =>
			_readOnlyLabelClasses ??= new System.Collections.ObjectModel.ReadOnlyObservableCollection<LabelClass>(_labelClasses);

		// A new visible label class of that name, after the others.
		public void AddLabelClass(string name) => _labelClasses.Add(new LabelClass { Name = name, Visibility = true });

		// Removes the label class of that name (nothing when none has it).
		public void RemoveLabelClass(string name) {
			foreach (var labelClass in _labelClasses)
				if (labelClass.Name == name) {
					_labelClasses.Remove(labelClass);
					return;
				}
		}

		// Nothing is drawn, so nothing is cached.
		public void ClearDisplayCache() {
		}
	}
}
