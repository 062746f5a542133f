using System.Collections.Generic;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder0075
{
    public static bool Invoke(GeometryAccumulator2 accumulator, IEnumerable<Geometry> geometries) => accumulator.Accumulate(geometries);
}
