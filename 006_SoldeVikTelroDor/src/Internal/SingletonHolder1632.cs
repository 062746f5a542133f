using System;
using System.Globalization;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1632
    {
        // Whether the time stamped under the key (SingletonHolder1662) is older than the timeout, or none is stamped.
        public static bool Invoke(string key, TimeSpan timeout)
        {
            string ticks = CacheStore.Cache.Read(key);
            return string.IsNullOrEmpty(ticks) || DateTime.Now - new DateTime(long.Parse(ticks, CultureInfo.InvariantCulture)) > timeout;
        }
    }
}
