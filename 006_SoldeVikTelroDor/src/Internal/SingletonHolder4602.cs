using System.Reflection;
using System.Reflection.Emit;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4602
    {
        public static void syu(ILGenerator il, OpCode code, MethodInfo method) => il.Emit(code, method);
    }
}
