using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1973
    {
        public static Coordinate vio(ref List<Coordinate>.Enumerator enumerator) => enumerator.Current;
    }
}
