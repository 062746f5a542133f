using System.Reflection.Emit;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4652
    {
        public static void sze(ILGenerator il, OpCode code) => il.Emit(code);
    }
}
