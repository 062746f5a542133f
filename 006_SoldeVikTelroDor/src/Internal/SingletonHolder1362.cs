using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1362
    {
        public static TimeSpan Invoke(ref TimeSpan? value) => value.GetValueOrDefault();
    }
}
