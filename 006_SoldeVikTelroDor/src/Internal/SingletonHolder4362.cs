using System.Reflection.Emit;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4362
    {
        public static void swy(ILGenerator il, OpCode code, int value) => il.Emit(code, value);
    }
}
