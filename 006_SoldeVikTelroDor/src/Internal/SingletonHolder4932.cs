using System.Reflection;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4932
    {
        public static bool tbi(MethodInfo left, MethodInfo right) => left == right;
    }
}
