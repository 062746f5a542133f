using System.Reflection.Emit;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4472
    {
        public static void sxu(TypeBuilder type, CustomAttributeBuilder attribute) => type.SetCustomAttribute(attribute);
    }
}
