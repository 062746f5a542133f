// Stand-in for the GIS host's SDK: a layer of a map: its definition, visibility, transparency and scale range, held; its parent is the map or
// group layer that holds it.
using System.Linq;
using ArcGIS.Core.CIM;

namespace ArcGIS.Desktop.Mapping {
	public class Layer : MapMember {
		private CIMBaseLayer _definition;

		public ILayerContainer Parent {
			get {
				var map = Map;
				if (map == null) return null;
				if (map.Layers.Contains(this)) return map;
				return map.GetLayersAsFlattenedList().OfType<CompositeLayer>().FirstOrDefault(composite => composite.Layers.Contains(this));
			}
		}

		public CIMBaseLayer GetDefinition() => _definition;

		// The extent of what the layer shows (none for a plain layer; a composite layer's: its sublayers' together).
		public virtual ArcGIS.Core.Geometry.Envelope QueryExtent(bool selectionOnly = false) => null;

		// The spatial reference of what the layer shows (none for a plain layer).
		public virtual ArcGIS.Core.Geometry.SpatialReference GetSpatialReference() => null;

		// Operational unless set (a test sets a basemap layer's).
		public MapLayerType MapLayerType { get; set; } = MapLayerType.Operational;

		public void SetDefinition(CIMBaseLayer definition) => _definition = definition;

		public bool IsVisible { get; private set; } = true;

		public void SetVisibility(bool visibility) => IsVisible = visibility;

		// Whether the layer's entry is open in the contents (held).
		public bool IsExpanded { get; private set; }

		public void SetExpanded(bool expand) => IsExpanded = expand;

		// Percent (0 opaque, 100 transparent).
		public double Transparency { get; private set; }

		public void SetTransparency(double transparency) => Transparency = transparency;

		public double MinScale { get; private set; }

		public double MaxScale { get; private set; }

		public void SetMinScale(double minScale) => MinScale = minScale;

		public void SetMaxScale(double maxScale) => MaxScale = maxScale;
	}
}
