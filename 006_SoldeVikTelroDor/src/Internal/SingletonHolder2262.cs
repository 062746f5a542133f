using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2262
    {
        public static int sgu(byte[] bytes, int startIndex) => BitConverter.ToInt32(bytes, startIndex);
    }
}
