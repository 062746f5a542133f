using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class fsm
    {
        public static void yge(Point[] points, int index, int length) => Array.Reverse(points, index, length);
    }
}
