// Stand-in for the GIS host's SDK: the definition of a raster dataset: its name, format, and its raster's spatial reference and bands
// (named Band_1, Band_2, ...).
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;

namespace ArcGIS.Core.Data.Raster {
	public class RasterDatasetDefinition : BasicRasterDatasetDefinition {
		public override DatasetType GetDatasetType() => DatasetType.RasterDataset;

		private readonly string _format;
		private readonly Raster _raster;

		public RasterDatasetDefinition(string name, string format = null) : this(name, format, null) {
		}

		internal RasterDatasetDefinition(string name, string format, Raster raster) : base(name, DatasetType.RasterDataset, raster) {
			_format = format;
			_raster = raster;
		}

		public string GetFormat() => _format;

		public int GetBandCount() => _raster?.GetBandCount() ?? 0;

		public RasterBandDefinition GetBand(int index) => index >= 0 && index < GetBandCount() ? new RasterBandDefinition($"Band_{index + 1}", _raster, index) : null;
	}
}
