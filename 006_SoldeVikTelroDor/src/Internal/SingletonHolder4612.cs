using System.Reflection;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4612
    {
        public static bool syw(MethodInfo left, MethodInfo right) => left != right;
    }
}
