using System.Collections.Generic;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Unites the geometries.
/// </summary>
internal static class InstanceHolder26311
{
    public static Geometry dtqm(IGeometryEngine engine, IEnumerable<Geometry> geometries) => engine.Union(geometries);
}
