using System.Reflection;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4442
    {
        public static ParameterInfo[] sxo(MethodBase method) => method.GetParameters();
    }
}
