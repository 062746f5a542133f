using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0382
    {
        public static double rsh(double value) => Math.Atan(value);
    }
}
