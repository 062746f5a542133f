using System;
using System.Runtime.InteropServices;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3272
    {
        public static Delegate soo(IntPtr pointer, Type type) => Marshal.GetDelegateForFunctionPointer(pointer, type);
    }
}
