// Stand-in for the GIS host's SDK: creates layers and puts them in a map or group layer (on top, or at the index given); a layer
// made from a path is over the dataset added at that path to a stand-in datastore (no file is read).
using System;

namespace ArcGIS.Desktop.Mapping {
	public class LayerFactory {
		public static LayerFactory Instance { get; } = new LayerFactory();

		public T CreateLayer<T>(LayerCreationParams layerParams, ILayerContainerEdit container) where T : Layer {
			Layer layer = layerParams switch {
				FeatureLayerCreationParams featureParams => new FeatureLayer(featureParams.FeatureClass) { Name = featureParams.Name ?? featureParams.FeatureClass?.GetName() },
				{ Item: not null } => CreateLayer(new Uri(layerParams.Item.Path, UriKind.RelativeOrAbsolute), container,
					layerParams.MapMemberPosition == MapMemberPosition.AddToBottom ? int.MaxValue : 0, layerParams.Name ?? ""),
				_ => throw new NotSupportedException($"Creating layers from {layerParams.GetType().Name} is not stood in.")
			};
			if (layerParams.Item == null) Insert(container, 0, layer);
			else layer.SetVisibility(layerParams.IsVisible);
			return (T)layer;
		}

		// An item whose path names a feature class or raster dataset of a stand-in datastore (a portal item holds no data here).
		public bool CanCreateLayerFrom(ArcGIS.Desktop.Core.Item item) =>
			item?.Path != null && ArcGIS.Core.Data.Datastore.Find(item.Path) is ArcGIS.Core.Data.FeatureClass or ArcGIS.Core.Data.Raster.RasterDataset;

		// A feature layer over the feature class at the path, or a raster layer over the raster dataset's raster.
		public Layer CreateLayer(Uri dataUri, ILayerContainerEdit container, int index = 0, string layerName = "") {
			var dataset = ArcGIS.Core.Data.Datastore.Find(dataUri.IsAbsoluteUri ? dataUri.LocalPath : dataUri.OriginalString);
			Layer layer = dataset switch {
				ArcGIS.Core.Data.FeatureClass featureClass => new FeatureLayer(featureClass),
				ArcGIS.Core.Data.Raster.RasterDataset rasterDataset => new RasterLayer(rasterDataset.CreateFullRaster()),
				null => throw new ArgumentException($"No data at {dataUri}.", nameof(dataUri)),
				_ => throw new ArgumentException($"{dataset.GetName()} can't be drawn as a layer.", nameof(dataUri))
			};
			layer.Name = string.IsNullOrEmpty(layerName) ? dataset.GetName() : layerName;
			Insert(container, index, layer);
			return layer;
		}

		// A feature layer over the feature class at the path; the renderer given is kept in its definition.
		public FeatureLayer CreateFeatureLayer(Uri dataUri, ILayerContainerEdit container, int index = 0, string layerName = "", ArcGIS.Core.CIM.CIMRenderer renderer = null) {
			if (ArcGIS.Core.Data.Datastore.Find(dataUri.IsAbsoluteUri ? dataUri.LocalPath : dataUri.OriginalString) is not ArcGIS.Core.Data.FeatureClass)
				throw new ArgumentException($"No feature class at {dataUri}.", nameof(dataUri));
			var layer = (FeatureLayer)CreateLayer(dataUri, container, index, layerName);
			if (renderer != null) layer.SetRenderer(renderer);
			return layer;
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
