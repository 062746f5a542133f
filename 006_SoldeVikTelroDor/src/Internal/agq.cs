using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class agq
    {
        public static double nid(ref DateTime value) => value.ToOADate();
    }
}
