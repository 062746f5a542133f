using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class ListFactory
    {
        public static List<ISerializable> xzq() => new List<ISerializable>();
    }
}
