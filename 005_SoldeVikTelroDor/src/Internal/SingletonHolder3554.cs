using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder3554
{
    public static void ffma(GeometryResultSerializer serializer, IEnumerable<SoldeVik.Algorithms.Core.Geometry.Geometry> geometries) => serializer.SetGeometries(geometries);
}
