using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Appends fields to a list.
/// </summary>
internal static class FieldListAppender
{
    public static void fhqc(List<AttributeDescriptor> list, IEnumerable<AttributeDescriptor> fields) => list.AddRange(fields);
}
