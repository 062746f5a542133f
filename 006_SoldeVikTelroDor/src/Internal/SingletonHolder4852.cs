using System;
using System.Reflection.Emit;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4852
    {
        public static void tas(ILGenerator il, LocalBuilder local, Type type) => il.EmitRelease(local, type);
    }
}
