using System.Reflection;
using System.Reflection.Emit;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4252
    {
        public static AssemblyBuilder swc(AssemblyName name, AssemblyBuilderAccess access) => AssemblyBuilder.DefineDynamicAssembly(name, access);
    }
}
