using System;
using System.Reflection;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4732
    {
        public static Type szu(FieldInfo field) => field.FieldType;
    }
}
