// Stand-in for the GIS host's SDK: a layer of a mosaic dataset: a composite layer holding its image sublayer and the footprint,
// boundary and seamline layers it was given.
using System.Linq;

namespace ArcGIS.Desktop.Mapping {
	public class MosaicLayer : CompositeLayer {
		private readonly FeatureLayer _footprint, _boundary, _seamline;

		public MosaicLayer(FeatureLayer footprint = null, FeatureLayer boundary = null, FeatureLayer seamline = null) {
			_footprint = footprint; _boundary = boundary; _seamline = seamline;
			foreach (var layer in new Layer[] { _boundary, _footprint, _seamline }.Where(layer => layer != null)) _layers.Add(layer);
			_layers.Add(new ImageMosaicSubLayer { Name = "Image" });
		}

		public ImageMosaicSubLayer GetImageLayer() => _layers.OfType<ImageMosaicSubLayer>().FirstOrDefault();

		public FeatureLayer GetFootprintLayer() => _footprint;

		public FeatureLayer GetBoundaryLayer() => _boundary;

		public FeatureLayer GetSeamlineLayer() => _seamline;
	}
}
