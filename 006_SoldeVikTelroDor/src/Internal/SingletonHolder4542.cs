using System.Reflection;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4542
    {
        public static string syi(ParameterInfo parameter) => parameter.Name;
    }
}
