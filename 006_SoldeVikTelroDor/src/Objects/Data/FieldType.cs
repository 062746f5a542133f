/*
 * Field data types numbered 0 to 16, with Unknown at -9999, outside that range.
 */
namespace SoldeVik.TelroDor.Objects.Data
{
	public enum FieldType
	{
		Unknown = -9999,
		SmallInteger = 0,
		Integer = 1,
		Single = 2,
		Double = 3,
		String = 4,
		Date = 5,
		OID = 6,
		Geometry = 7,
		Blob = 8,
		Raster = 9,
		GUID = 10,
		GlobalID = 11,
		XML = 12,
		BigInteger = 13,
		DateOnly = 14,
		TimeOnly = 15,
		TimestampOffset = 16,
	}
}
