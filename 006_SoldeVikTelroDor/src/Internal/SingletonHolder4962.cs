using System.Reflection.Emit;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4962
    {
        public static void tbo(ILGenerator il, OpCode code, byte value) => il.Emit(code, value);
    }
}
