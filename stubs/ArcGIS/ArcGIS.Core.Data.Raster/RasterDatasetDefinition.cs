// Stand-in for the GIS host's SDK: the definition of a raster dataset: its name.
using ArcGIS.Core.Data;

namespace ArcGIS.Core.Data.Raster {
	public class RasterDatasetDefinition : Definition {
		public RasterDatasetDefinition(string name) : base(name) {
		}
	}
}
