using System.Reflection.Emit;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4752
    {
        public static ILGenerator szy(MethodBuilder method) => method.GetILGenerator();
    }
}
