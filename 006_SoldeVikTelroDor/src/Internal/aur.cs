using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class aur
    {
        public static Schema okg(ref List<Schema>.Enumerator enumerator) => enumerator.Current;
    }
}
