/*
 * Abstract base for MapPoint equality comparers; subclasses supply Equals and GetHashCode, which
 * must agree for hashed collections.
 */
using ArcGIS.Core.Geometry;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace SoldeVik.TelroDor.Internal
{
  internal abstract class MapPointComparerBase : IEqualityComparer<MapPoint>
  {
    public abstract bool Equals(MapPoint p0, MapPoint p1);

    public abstract int GetHashCode([DisallowNull] MapPoint p0);
  }
}
