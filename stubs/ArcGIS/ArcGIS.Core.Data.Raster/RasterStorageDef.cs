// Stand-in for the GIS host's SDK: how a raster saved as a dataset is stored (tiling, compression, pyramids): the stand-in writes no
// raster file, so the settings are only held.
namespace ArcGIS.Core.Data.Raster {
	public class RasterStorageDef {
		// The pyramid level asked for (held; no pyramids are built).
		private int _pyramidLevel = -1;

		public void SetPyramidLevel(int level) => _pyramidLevel = level;
	}
}
