using System;
using System.Reflection.Emit;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4802
    {
        public static void tai(ILGenerator il, Type type) => il.EmitResultConversion(type);
    }
}
