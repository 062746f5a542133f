// Stand-in for the GIS host's SDK: a band of a raster dataset: its name and the dataset it belongs to (if given).
using ArcGIS.Core.Data;

namespace ArcGIS.Core.Data.Raster {
	public class RasterBand : Dataset {
		private readonly RasterDataset _rasterDataset;

		public RasterBand(string name) : this(null, name) {
		}

		public RasterBand(RasterDataset rasterDataset, string name) : base(rasterDataset?.Datastore) {
			_rasterDataset = rasterDataset;
			Name = name;
		}

		public string Name { get; }

		public override string GetName() => Name;

		public RasterDataset GetRasterDataset() => _rasterDataset;
	}
}
