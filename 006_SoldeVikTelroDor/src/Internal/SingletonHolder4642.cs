using System.Reflection;
using System.Reflection.Emit;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4642
    {
        public static void szc(ILGenerator il, OpCode code, FieldInfo field) => il.Emit(code, field);
    }
}
