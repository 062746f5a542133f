using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class auq
    {
        public static List<Schema>.Enumerator oke(List<Schema> list) => list.GetEnumerator();
    }
}
