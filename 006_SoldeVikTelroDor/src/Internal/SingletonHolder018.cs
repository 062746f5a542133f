using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder018
    {
        public static bool MoveNext(ref List<AttributeField>.Enumerator enumerator) => enumerator.MoveNext();
    }
}
