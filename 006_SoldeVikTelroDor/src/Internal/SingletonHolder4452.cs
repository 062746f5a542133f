using System;
using System.Reflection;
using System.Reflection.Emit;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4452
    {
        public static TypeBuilder sxq(ModuleBuilder module, string name, TypeAttributes attributes, Type parent) => module.DefineType(name, attributes, parent);
    }
}
