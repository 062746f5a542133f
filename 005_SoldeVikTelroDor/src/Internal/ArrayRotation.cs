/*
 * Rotates an array one slot left in place, wrapping the first element to the end; an empty array
 * throws.
 */
using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class ArrayRotation
    {
        public static void RotateLeft<T0>(T0[] a)
        {
            T0 b = a[0];
            Array.Copy(a, 1, a, 0, a.Length - 1);
            a[a.Length - 1] = b;
        }
    }
}
