using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3472
    {
        public static void sqc(IConnection connection, IntPtr pointer) => connection.Free(pointer);
    }
}
