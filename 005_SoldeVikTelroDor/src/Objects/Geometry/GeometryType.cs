/*
 * Geometry kinds numbered 0 to 8, with Unknown at 0.
 */
namespace SoldeVik.TelroDor.Objects.Geometry
{
	public enum GeometryType
	{
		Unknown = 0,
		Null = 1,
		Point = 2,
		Multipoint = 3,
		Polyline = 4,
		Polygon = 5,
		Envelope = 6,
		MultiPatch = 7,
		Bizzare = 8,
	}
}
