using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4212
    {
        public static Guid svu() => Guid.NewGuid();
    }
}
