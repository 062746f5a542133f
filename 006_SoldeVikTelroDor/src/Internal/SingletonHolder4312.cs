using System.Reflection.Emit;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4312
    {
        public static ILGenerator swo(ConstructorBuilder constructor) => constructor.GetILGenerator();
    }
}
