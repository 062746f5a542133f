using System.Collections.Generic;
using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads the fields of a table.
/// </summary>
internal static class FieldListReader
{
    public static IReadOnlyList<Field> GetFields(Table table) => table.GetDefinition().GetFields();

    public static IReadOnlyList<Field> Read(Table table) => table.GetDefinition().GetFields();

    public static IReadOnlyList<Field> drgg(Table table) => table.GetDefinition().GetFields();
}
