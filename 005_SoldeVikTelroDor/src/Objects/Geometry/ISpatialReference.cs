/*
 * Contract for a coordinate system: its WKT text, well-known IDs, kind checks and XY tolerance.
 */
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Objects.Geometry
{
	public interface ISpatialReference : IEntity, INamed
	{
		string Wkt { get; }
		int WkId { get; }
		int LatestWkId { get; }
		bool IsUnknown { get; }
		bool IsGeographic { get; }
		bool IsProjected { get; }
		double XYTolerance { get; }
	}
}
