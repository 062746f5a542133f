using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class FieldGroupDictionaryFactory
    {
        public static Dictionary<string, List<AttributeField>> Create() => new Dictionary<string, List<AttributeField>>();
    }
}
