using System;
using System.Reflection;
using System.Reflection.Emit;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4672
    {
        public static TypeBuilder szi(ModuleBuilder module, string name, TypeAttributes attributes, Type parent, Type[] interfaces) => module.DefineType(name, attributes, parent, interfaces);
    }
}
