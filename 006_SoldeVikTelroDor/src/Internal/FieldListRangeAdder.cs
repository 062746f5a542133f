using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class FieldListRangeAdder
    {
        public static void AddRange(List<AttributeField> fields, IEnumerable<AttributeField> added) => fields.AddRange(added);
    }
}
