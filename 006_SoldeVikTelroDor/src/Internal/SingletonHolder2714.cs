using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2714
    {
        public static int xdu(int value) => Math.Abs(value);

        public static int GetPointCount(int value) => Math.Abs(value);
    }
}
