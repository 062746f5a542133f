using System;
using System.Globalization;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1662
    {
        public static void Invoke(string key) => CacheStore.Cache.Write(key, DateTime.Now.Ticks.ToString(CultureInfo.InvariantCulture));
    }
}
