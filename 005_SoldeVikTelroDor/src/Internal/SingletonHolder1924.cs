using ArcGIS.Core.Geometry;
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Hands the geometries to the triangulation codec.
/// </summary>
internal static class SingletonHolder1924
{
    public static void fezm(GeometryStreamSerializer serializer, IEnumerable<SoldeVik.Algorithms.Core.Geometry.Geometry> geometries) => serializer.SetGeometries(geometries);
}
