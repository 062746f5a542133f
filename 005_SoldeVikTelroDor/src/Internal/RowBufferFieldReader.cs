using System.Collections.Generic;
using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The fields of a row buffer.
/// </summary>
internal static class RowBufferFieldReader
{
    public static IReadOnlyList<Field> GetFields(RowBuffer buffer) => buffer.GetFields();
}
