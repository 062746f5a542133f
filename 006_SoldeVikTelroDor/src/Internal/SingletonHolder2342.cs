using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2342
    {
        public static byte[] shk(List<byte> list) => list.ToArray();
    }
}
