using System.Reflection;
using System.Reflection.Emit;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4382
    {
        public static void sxc(ILGenerator il, OpCode code, ConstructorInfo constructor) => il.Emit(code, constructor);
    }
}
