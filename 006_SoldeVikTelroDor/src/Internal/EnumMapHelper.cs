using System.Collections.Generic;
using System.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal static class EnumMapHelper
    {
        public static T GetKeyOrDefault<T>(Dictionary<T, string> map, string name, T defaultKey)
        {
            foreach (var pair in map.Where(p => p.Value == name))
                return pair.Key;
            return defaultKey;
        }

        public static T FindKey<T>(this Dictionary<T, string> map, string name, T defaultKey) => GetKeyOrDefault(map, name, defaultKey);
    }
}
