using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2303
    {
        public static List<Schema> vlc(int capacity) => new List<Schema>(capacity);
    }
}
