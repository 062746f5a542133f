using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1742
    {
        public static DateTime Invoke() => DateTime.Now;
        public static DateTime sct() => DateTime.Now;
    }
}
