using System.Reflection;
using System.Reflection.Emit;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4482
    {
        public static void sxw(ConstructorBuilder constructor, MethodImplAttributes attributes) => constructor.SetImplementationFlags(attributes);
    }
}
