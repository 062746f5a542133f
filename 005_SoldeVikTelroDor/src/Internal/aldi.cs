using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The fields of a table source.
/// </summary>
internal static class aldi
{
    public static IEnumerable<IFieldDefinition> ewgh(TableSource2 source) => source.Fields;
}
