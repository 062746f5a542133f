// Stand-in for the GIS host's SDK: the definition of a raster dataset: its name and format.
using ArcGIS.Core.Data;

namespace ArcGIS.Core.Data.Raster {
	public class RasterDatasetDefinition : Definition {
		public override DatasetType GetDatasetType() => DatasetType.RasterDataset;

		private readonly string _format;

		public RasterDatasetDefinition(string name, string format = null) : base(name) {
			_format = format;
		}

		public string GetFormat() => _format;
	}
}
