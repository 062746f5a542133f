using System.Collections.Generic;
using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets a value of a row buffer.
/// </summary>
internal static class InstanceHolder384
{
    public static void SetValue(RowBuffer buffer, int index, object value, IReadOnlyList<Field> fields) => buffer[index] = value;
}
