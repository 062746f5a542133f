using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2312
    {
        public static void she(Array source, int sourceIndex, Array destination, int destinationIndex, int length) => Array.Copy(source, sourceIndex, destination, destinationIndex, length);
    }
}
