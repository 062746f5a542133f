using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3162
    {
        public static TimeoutException sns() => new TimeoutException();
    }
}
