// Stand-in for the GIS host's SDK: the type of a field in the cartographic definitions.
namespace ArcGIS.Core.CIM {
	public enum esriFieldType {
		esriFieldTypeSmallInteger = 0,
		esriFieldTypeInteger = 1,
		esriFieldTypeSingle = 2,
		esriFieldTypeDouble = 3,
		esriFieldTypeString = 4,
		esriFieldTypeDate = 5,
		esriFieldTypeOID = 6,
		esriFieldTypeGeometry = 7,
		esriFieldTypeBlob = 8,
		esriFieldTypeRaster = 9,
		esriFieldTypeGUID = 10,
		esriFieldTypeGlobalID = 11,
		esriFieldTypeXML = 12,
		esriFieldTypeBigInteger = 13,
		esriFieldTypeDateOnly = 14,
		esriFieldTypeTimeOnly = 15,
		esriFieldTypeTimestampOffset = 16
	}
}
