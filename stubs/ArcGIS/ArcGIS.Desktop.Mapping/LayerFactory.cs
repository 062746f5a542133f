// Stand-in for the GIS host's SDK: creates layers and puts them in a map or group layer (on top, or at the index given).
using System;

namespace ArcGIS.Desktop.Mapping {
	public class LayerFactory {
		public static LayerFactory Instance { get; } = new LayerFactory();

		public T CreateLayer<T>(LayerCreationParams layerParams, ILayerContainerEdit container) where T : Layer {
			Layer layer = layerParams switch {
				FeatureLayerCreationParams featureParams => new FeatureLayer(featureParams.FeatureClass) { Name = featureParams.Name ?? featureParams.FeatureClass?.GetName() },
				_ => throw new NotSupportedException($"Creating layers from {layerParams.GetType().Name} is not stood in.")
			};
			Insert(container, 0, layer);
			return (T)layer;
		}

		public GroupLayer CreateGroupLayer(ILayerContainerEdit container, int index, string name) {
			var layer = new GroupLayer { Name = name };
			Insert(container, index, layer);
			return layer;
		}

		private static void Insert(ILayerContainerEdit container, int index, Layer layer) {
			switch (container) {
				case Map map: map.Layers.Insert(Math.Min(index, map.Layers.Count), layer); break;
				case CompositeLayer composite: composite.InsertLayer(index, layer); break;
			}
		}
	}
}
