using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class FieldListCounter
    {
        public static int GetCount(List<AttributeField> fields) => fields.Count;
    }
}
