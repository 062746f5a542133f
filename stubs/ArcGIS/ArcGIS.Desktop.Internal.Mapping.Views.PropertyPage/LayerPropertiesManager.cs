// Stand-in for the GIS host's SDK: the manager behind the host's layer property pages: it holds the layers it was made for
// (the host's property pages are not rebuilt, so there is nothing to load).
using System.Collections.Generic;
using System.Threading.Tasks;
using ArcGIS.Desktop.Mapping;

namespace ArcGIS.Desktop.Internal.Mapping.Views.PropertyPage {
	public class LayerPropertiesManager {
		public LayerPropertiesManager(List<Layer> layers) {
			Layers = layers;
		}

		public List<Layer> Layers { get; }

		public bool IsReadOnly { get; private set; }

		public Task InitializeAsync(bool readOnly) {
			IsReadOnly = readOnly;
			return Task.CompletedTask;
		}
	}
}
