using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class FieldListFactory
    {
        public static List<AttributeField> Create() => new List<AttributeField>();
    }
}
