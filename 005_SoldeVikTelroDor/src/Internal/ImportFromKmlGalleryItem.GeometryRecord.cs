/*
 * Pairs a geometry with a long id; Deconstruct lets callers unpack both, as in var (g, id) =
 * record.
 */
using SoldeVik.Algorithms.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal class GeometryRecord<T>(T geometry, long id) where T : SoldeVik.Algorithms.Core.Geometry.Geometry
{
	public T Geometry => geometry;

	public long Id => id;

	public void Deconstruct(out T item, out long itemId)
	{
		item = Geometry;
		itemId = Id;
	}
}
