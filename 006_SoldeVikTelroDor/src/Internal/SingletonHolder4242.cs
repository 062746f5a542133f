using System.Reflection;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4242
    {
        public static AssemblyName swa(string name) => new AssemblyName(name);
    }
}
