using System.Collections.Generic;
using SoldeVik.TelroDor.Objects.Data;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The field types a field parameter lists.
/// </summary>
internal static class StaticHolder047
{
    public static IEnumerable<FieldType> cwbe(FieldFilterBase parameter) => parameter.FilterFieldTypes;
}
