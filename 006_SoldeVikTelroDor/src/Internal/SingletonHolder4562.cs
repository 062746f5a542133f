using System.Reflection;
using System.Reflection.Emit;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4562
    {
        public static void sym(MethodBuilder method, MethodImplAttributes attributes) => method.SetImplementationFlags(attributes);
    }
}
