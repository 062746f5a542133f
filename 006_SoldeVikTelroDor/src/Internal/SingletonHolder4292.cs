using System.Reflection;
using System.Reflection.Emit;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4292
    {
        public static TypeBuilder swk(ModuleBuilder module, string name, TypeAttributes attributes) => module.DefineType(name, attributes);
    }
}
