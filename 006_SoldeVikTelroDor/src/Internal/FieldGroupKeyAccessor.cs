using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class FieldGroupKeyAccessor
    {
        public static string GetKey(ref KeyValuePair<string, List<AttributeField>> group) => group.Key;
    }
}
