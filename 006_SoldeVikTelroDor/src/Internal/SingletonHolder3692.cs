using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3692
    {
        public static DateTime sru(DateTime value, DateTimeKind kind) => DateTime.SpecifyKind(value, kind);
    }
}
