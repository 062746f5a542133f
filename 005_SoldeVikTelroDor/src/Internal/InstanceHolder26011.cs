using System.Collections.Generic;
using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a cursor's rows as features.
/// </summary>
internal static class InstanceHolder26011
{
    public static IEnumerable<Feature> AsFeatures(RowCursor cursor) => cursor.AsFeatures();
}
