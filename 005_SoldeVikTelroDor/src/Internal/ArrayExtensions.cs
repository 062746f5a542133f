/*
 * Array helpers that copy out sub-ranges and split an array into consecutive copied chunks.
 */
using System;
using System.Collections.Generic;
namespace SoldeVik.TelroDor.Internal;

internal static class ArrayExtensions
{
    public static IEnumerable<T[]> Chunk<T>(this T[] originalArray, int size)
    {
        int i = 0;
        int length = originalArray.Length;
        // Stops before the final chunk so that chunk is yielded below, e.g. length 10 and size 4
        // gives 4, 4 and 2 elements, length 8 gives 4 and 4, and an empty array gives one empty
        // chunk.
        for (; i + size < length; i += size)
        {
            yield return originalArray.Slice(i, size);
        }
        yield return originalArray.Slice(i, length - i);
    }

    public static T[] Slice<T>(this T[] input, int start, int count)
    {
        T[] retVal = new T[count];

        Array.Copy(input, start, retVal, 0, count);

        return retVal;
    }
}
