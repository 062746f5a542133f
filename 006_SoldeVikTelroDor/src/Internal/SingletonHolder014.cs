using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder014
    {
        public static List<AttributeField>.Enumerator GetEnumerator(List<AttributeField> fields) => fields.GetEnumerator();
    }
}
