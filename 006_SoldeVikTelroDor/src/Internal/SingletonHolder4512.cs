using System.Reflection;
using System.Reflection.Emit;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4512
    {
        public static ParameterBuilder syc(MethodBuilder method, int position, ParameterAttributes attributes, string name) => method.DefineParameter(position, attributes, name);
    }
}
