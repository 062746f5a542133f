/*
 * Rotate shifts an array left by one in place, moving the first element to the end; an empty array
 * throws.
 */
using System;

namespace SoldeVik.Algorithms.Core.Tools.SquareOffPolygons
{
    internal static class SquareOffPolygonsUtils
    {
        public static void Rotate<T>(this T[] array)
        {
            var temp = array[0];
            Array.Copy(array, 1, array, 0, array.Length - 1);

            array[array.Length - 1] = temp;
        }
    }
}
