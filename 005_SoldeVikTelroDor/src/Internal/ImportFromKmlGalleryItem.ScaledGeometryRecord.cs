/*
 * Extends GeometryRecord with a weight that starts as the constructor value and can be replaced
 * through the setter, while geometry and id stay fixed.
 */
using SoldeVik.Algorithms.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal sealed class ScaledGeometryRecord<T>(T geometry, long id, double weight) : GeometryRecord<T>(geometry, id) where T : SoldeVik.Algorithms.Core.Geometry.Geometry
{
	private double currentWeight = weight;

	public double Weight
	{
		get
		{
			return currentWeight;
		}
		set
		{
			currentWeight = value;
		}
	}
}
