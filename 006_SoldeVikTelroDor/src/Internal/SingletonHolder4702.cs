using System.Reflection;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4702
    {
        public static MethodInfo szo(PropertyInfo property) => property.GetGetMethod();
    }
}
