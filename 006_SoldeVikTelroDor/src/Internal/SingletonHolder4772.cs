using System;
using System.Reflection.Emit;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4772
    {
        public static bool tac(ILGenerator il, Type type) => il.EmitArgumentConversion(type);
    }
}
