using System.Reflection.Emit;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4402
    {
        public static void sxg(ILGenerator il, OpCode code, long value) => il.Emit(code, value);
    }
}
