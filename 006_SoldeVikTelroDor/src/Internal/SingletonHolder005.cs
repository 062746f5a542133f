using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder005
    {
        public static List<object> CreateList() => new List<object>();
    }
}
