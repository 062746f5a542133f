using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Makes a list of fields.
/// </summary>
internal static class FieldListFactory
{
    public static List<AttributeDescriptor> fhpw() => new List<AttributeDescriptor>();
}
