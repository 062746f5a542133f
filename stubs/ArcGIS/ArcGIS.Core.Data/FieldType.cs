// Stand-in for the GIS host's SDK: the type of a field of a table.
namespace ArcGIS.Core.Data {
	public enum FieldType { SmallInteger, Integer, Single, Double, String, Date, OID, Geometry, Blob, Raster, GUID, GlobalID, XML, BigInteger, DateOnly, TimeOnly, TimestampOffset }
}
