using System;
using System.Reflection.Emit;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4632
    {
        public static void sza(ILGenerator il, OpCode code, Type type) => il.Emit(code, type);
    }
}
