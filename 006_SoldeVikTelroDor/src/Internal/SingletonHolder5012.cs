using System;
using System.Reflection;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder5012
    {
        public static Type tby(PropertyInfo property) => property.PropertyType;
    }
}
