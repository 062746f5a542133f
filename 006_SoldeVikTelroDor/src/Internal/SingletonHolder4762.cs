using System.Reflection.Emit;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4762
    {
        public static void taa(ILGenerator il, int index) => il.EmitLoadArgument(index);
    }
}
