using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder007
    {
        public static AttributeField GetCurrent(IEnumerator<AttributeField> enumerator) => enumerator.Current;
    }
}
