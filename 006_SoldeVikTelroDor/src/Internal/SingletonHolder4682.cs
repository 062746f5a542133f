using System;
using System.Reflection.Emit;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4682
    {
        public static void szk(TypeBuilder type, Type interfaceType) => type.AddInterfaceImplementation(interfaceType);
    }
}
