// Stand-in for the GIS host's SDK: a layer of a TIN dataset: the dataset it was given.
using ArcGIS.Core.Data.Analyst3D;

namespace ArcGIS.Desktop.Mapping {
	public class TinLayer : Layer {
		private readonly TinDataset _dataset;

		public TinLayer(TinDataset dataset = null) {
			_dataset = dataset;
		}

		public TinDataset GetTinDataset() => _dataset;
	}
}
