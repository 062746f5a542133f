using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder331
    {
        public static float plz(float value) => Math.Abs(value);
    }
}
