using System.Collections.Generic;
using SoldeVik.TelroDor.Objects.Data;

namespace SoldeVik.TelroDor.Internal;

internal static class ParameterFilterSetter
{
    public static void SetFilter(FieldFilterBase parameter, IEnumerable<FieldType> fieldTypes) => parameter.AddFilters(fieldTypes);
}
