using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1142
    {
        public static DateTime? Invoke(EntityCollection collection) => collection.ExpiresAt;
    }
}
