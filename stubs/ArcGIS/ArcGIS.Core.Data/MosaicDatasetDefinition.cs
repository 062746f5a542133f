// Stand-in for the GIS host's SDK: the definition of a mosaic dataset: its name.
namespace ArcGIS.Core.Data {
	public class MosaicDatasetDefinition : Definition {
		public override DatasetType GetDatasetType() => DatasetType.MosaicDataset;

		public MosaicDatasetDefinition(string name) : base(name) {
		}
	}
}
