using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class my
    {
        public static T jfy<T>(Dictionary<T, string> map, string name, T defaultKey) => EnumHelper.Parse(map, name, defaultKey);
    }
}
