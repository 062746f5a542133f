using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1082
    {
        public static IntPtr Invoke(SessionScope scope) => scope.Handle;
    }
}
