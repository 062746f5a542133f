// Stand-in for the GIS host's SDK: a layer of a LAS dataset: the dataset it was given.
using ArcGIS.Core.Data.Analyst3D;

namespace ArcGIS.Desktop.Mapping {
	public class LasDatasetLayer : Layer {
		private readonly LasDataset _dataset;

		public LasDatasetLayer(LasDataset dataset = null) {
			_dataset = dataset;
		}

		public LasDataset GetLasDataset() => _dataset;
	}
}
