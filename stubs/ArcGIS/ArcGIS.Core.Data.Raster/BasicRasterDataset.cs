// Stand-in for the GIS host's SDK: a dataset of raster cells.
using ArcGIS.Core.Data;

namespace ArcGIS.Core.Data.Raster {
	public abstract class BasicRasterDataset : Dataset {
		private readonly string _name;

		protected BasicRasterDataset(Datastore datastore, string name) : base(datastore) {
			_name = name;
		}

		public override string GetName() => _name;

		// The definition of the dataset or band (RasterDataset and RasterBand hand back their own kinds).
		public abstract override BasicRasterDatasetDefinition GetDefinition();
	}
}
