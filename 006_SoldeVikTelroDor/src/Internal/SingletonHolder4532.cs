using System.Reflection.Emit;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4532
    {
        public static void syg(ParameterBuilder parameter, CustomAttributeBuilder attribute) => parameter.SetCustomAttribute(attribute);
    }
}
