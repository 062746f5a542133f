// Stand-in for the GIS host's SDK: the colourizer of a raster layer and its resampling (held, not drawn).
namespace ArcGIS.Core.CIM {
	public abstract class CIMRasterColorizer : CIMObject {
		public RasterResamplingType ResamplingType { get; set; }
	}
}
