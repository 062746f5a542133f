using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class FieldListAdder
    {
        public static void Add(List<AttributeField> fields, AttributeField field) => fields.Add(field);
    }
}
