// Stand-in for the GIS host's SDK: the kind of dataset a data connection names.
namespace ArcGIS.Core.CIM {
	public enum esriDatasetType {
		esriDTAny = 1,
		esriDTFeatureDataset = 4,
		esriDTFeatureClass = 5,
		esriDTTable = 10,
		esriDTRasterDataset = 12,
		esriDTText = 18,
		esriDTNetworkDataset = 19,
		esriDTMosaicDataset = 36
	}
}
