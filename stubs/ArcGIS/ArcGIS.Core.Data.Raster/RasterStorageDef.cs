// Stand-in for the GIS host's SDK: how a raster saved as a dataset is stored (tiling, compression, pyramids): the stand-in writes no
// raster file, so there is nothing to set yet.
namespace ArcGIS.Core.Data.Raster {
	public class RasterStorageDef {
	}
}
