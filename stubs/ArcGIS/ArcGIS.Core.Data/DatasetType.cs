// Stand-in for the GIS host's SDK: the kinds of dataset.
namespace ArcGIS.Core.Data {
	public enum DatasetType { Unknown, Table, FeatureClass, FeatureDataset, MosaicDataset, NetworkDataset, RasterBand, RasterDataset, RelationshipClass, AttributedRelationshipClass }
}
