using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class FieldListCopier
    {
        public static List<AttributeField> Copy(List<AttributeField> fields) => new List<AttributeField>(fields);
    }
}
