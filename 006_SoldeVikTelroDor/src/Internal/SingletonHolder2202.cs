using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2202
    {
        public static DateTime sgi(IRecord store, string id) => store.GetExpiry(id);
    }
}
