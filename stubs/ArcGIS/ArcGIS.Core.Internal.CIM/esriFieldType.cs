// Stand-in for the GIS host's SDK: the type of a field in the host's internal schema definitions.
namespace ArcGIS.Core.Internal.CIM {
	public enum esriFieldType { SmallInteger, Integer, Single, Double, String, Date, OID, Geometry, Blob, Raster, GUID, GlobalID, XML }
}
