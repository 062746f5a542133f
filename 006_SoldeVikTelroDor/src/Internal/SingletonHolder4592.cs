using System.Reflection.Emit;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4592
    {
        public static void sys(ILGenerator il, int value) => il.EmitLoadInt32(value);
    }
}
