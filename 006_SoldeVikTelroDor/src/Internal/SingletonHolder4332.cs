using System;
using System.Reflection.Emit;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4332
    {
        public static LocalBuilder sws(ILGenerator il, Type type) => il.DeclareLocal(type);
    }
}
