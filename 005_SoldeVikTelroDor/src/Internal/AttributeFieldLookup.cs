using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads the field a GPX attribute is taken from.
/// </summary>
internal static class AttributeFieldLookup
{
    public static bool TryGetField(IReadOnlyDictionary<GPXAttributeTypes, string> attributeFields, GPXAttributeTypes attribute, out string field) => attributeFields.TryGetValue(attribute, out field);
}
