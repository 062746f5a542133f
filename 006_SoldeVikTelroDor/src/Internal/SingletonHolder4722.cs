using System;
using System.Reflection;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4722
    {
        public static FieldInfo szs(Type type, string name) => type.GetField(name);
    }
}
