// Stand-in for the GIS host's SDK: how a raster layer's cells are resampled for display.
namespace ArcGIS.Core.CIM {
	public enum RasterResamplingType {
		NearestNeighbor,
		BilinearInterpolation,
		CubicConvolution,
		Majority
	}
}
