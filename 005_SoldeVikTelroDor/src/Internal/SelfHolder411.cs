using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The field names of a field selection parameter.
/// </summary>
internal static class SelfHolder411
{
    public static IEnumerable<string> fjzd(IFieldSelectionParameter parameter) => parameter.FieldNames;
}
