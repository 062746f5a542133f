using System.Reflection;
using System.Reflection.Emit;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4462
    {
        public static CustomAttributeBuilder sxs(ConstructorInfo constructor, object[] arguments) => new CustomAttributeBuilder(constructor, arguments);
    }
}
