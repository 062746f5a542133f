using System.Reflection;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4992
    {
        public static bool tbu(MethodInfo method) => method.IsGenericMethodDefinition;
    }
}
