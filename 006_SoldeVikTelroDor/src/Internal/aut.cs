using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class aut
    {
        public static bool okk(ref List<Schema>.Enumerator enumerator) => enumerator.MoveNext();
    }
}
