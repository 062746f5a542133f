using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads the fields selected in a field list parameter.
/// </summary>
internal static class InstanceHolder0729
{
    public static IEnumerable<IFieldDefinition> GetFields(FieldListParameter parameter) => parameter.SelectedFields;
}
