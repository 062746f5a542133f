using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3282
    {
        public static IntPtr soq(Delegate factory) => (IntPtr)factory.DynamicInvoke();
    }
}
