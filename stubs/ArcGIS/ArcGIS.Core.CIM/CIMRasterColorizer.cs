// Stand-in for the GIS host's SDK: the colourizer of a raster layer, its resampling, brightness and contrast (held, not drawn).
namespace ArcGIS.Core.CIM {
	public abstract class CIMRasterColorizer : CIMObject {
		public RasterResamplingType ResamplingType { get; set; }
		public int Brightness { get; set; }
		public int Contrast { get; set; }
	}
}
