using System.Reflection;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4282
    {
        public static string swi(MemberInfo member) => member.Name;
    }
}
