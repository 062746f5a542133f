using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1363
    {
        public static string vdw<T>(Dictionary<T, string> map, T key) => EnumHelper.GetName(map, key);
    }
}
