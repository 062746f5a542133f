using System;
using System.Reflection;
using System.Reflection.Emit;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4302
    {
        public static ConstructorBuilder swm(TypeBuilder type, MethodAttributes attributes, CallingConventions conventions, Type[] parameterTypes) => type.DefineConstructor(attributes, conventions, parameterTypes);
    }
}
