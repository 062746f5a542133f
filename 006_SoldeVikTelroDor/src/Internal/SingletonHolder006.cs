using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder006
    {
        public static IEnumerator<AttributeField> GetEnumerator(IReadOnlyList<AttributeField> fields) => fields.GetEnumerator();
    }
}
