// Stand-in for the GIS host's SDK: a layer of a mosaic dataset: a composite layer holding its image sublayer.
using System.Linq;

namespace ArcGIS.Desktop.Mapping {
	public class MosaicLayer : CompositeLayer {
		public MosaicLayer() {
			_layers.Add(new ImageMosaicSubLayer { Name = "Image" });
		}

		public ImageMosaicSubLayer GetImageLayer() => _layers.OfType<ImageMosaicSubLayer>().FirstOrDefault();
	}
}
