using System;
using System.Reflection;
using System.Reflection.Emit;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4502
    {
        public static MethodBuilder sya(TypeBuilder type, string name, MethodAttributes attributes, CallingConventions conventions, Type returnType, Type[] parameterTypes) => type.DefineMethod(name, attributes, conventions, returnType, parameterTypes);
    }
}
