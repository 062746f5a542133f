using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SchemaSimpleFieldsAccessor
    {
        public static List<SimpleField> GetSimpleFields(Schema schema) => schema.Fields;
    }
}
