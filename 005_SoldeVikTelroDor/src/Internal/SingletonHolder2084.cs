using ArcGIS.Core.Geometry;
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads the component index of each polyline part.
/// </summary>
internal static class SingletonHolder2084
{
    public static List<int> ffas(IndexSerializer serializer, Polygon2 line) => serializer.ExportIndices(line);
}
