using System.Reflection.Emit;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4262
    {
        public static ModuleBuilder swe(AssemblyBuilder assembly, string name) => assembly.DefineDynamicModule(name);
    }
}
