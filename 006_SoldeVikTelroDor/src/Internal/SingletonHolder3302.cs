using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3302
    {
        public static IntPtr sou(IConnection connection, int size) => connection.Allocate(size);
    }
}
