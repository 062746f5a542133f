using System;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Writes a row buffer's shape.
/// </summary>
internal static class RowBufferExtensions
{
    /// <summary>
    /// Puts the geometry, as the converter hands it back, into the buffer's shape field.
    /// </summary>
    public static void SetGeometry(RowBuffer buffer, Geometry geometry, string shapeFieldName, Func<Geometry, bool, Geometry> convert)
    {
        buffer[shapeFieldName] = convert(geometry, false);
    }
}
