using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class EnumHelper
    {
        public static T Parse<T>(Dictionary<T, string> map, string name, T defaultKey) => EnumMapHelper.GetKeyOrDefault(map, name, defaultKey);

        public static string GetName<T>(Dictionary<T, string> map, T key) => map[key];
    }
}
