using System.Reflection.Emit;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4342
    {
        public static void swu(ILGenerator il, OpCode code, LocalBuilder local) => il.Emit(code, local);
    }
}
