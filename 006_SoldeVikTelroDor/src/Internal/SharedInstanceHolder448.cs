using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder448
    {
        public static int ToProgressValue(double percent) => Convert.ToInt32(percent);
    }
}
