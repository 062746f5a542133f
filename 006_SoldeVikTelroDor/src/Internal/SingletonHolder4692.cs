using System;
using System.Reflection;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4692
    {
        public static PropertyInfo[] szm(Type type, BindingFlags flags) => type.GetProperties(flags);
    }
}
