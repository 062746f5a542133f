using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3672
    {
        public static double srq(long bits) => BitConverter.Int64BitsToDouble(bits);
    }
}
