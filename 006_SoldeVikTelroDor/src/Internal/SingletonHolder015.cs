using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder015
    {
        public static AttributeField GetCurrent(ref List<AttributeField>.Enumerator enumerator) => enumerator.Current;
    }
}
