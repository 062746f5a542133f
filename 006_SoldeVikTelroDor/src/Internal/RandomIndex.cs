using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class RandomIndex
    {
        // A random index from first to last, both included.
        public static int Next(Random random, int first, int last) => random.Next(first, last + 1);
    }
}
