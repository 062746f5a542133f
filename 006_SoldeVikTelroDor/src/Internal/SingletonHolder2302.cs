using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2302
    {
        public static List<byte> shc() => new List<byte>();
    }
}
