using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder5032
    {
        public static Type[] tcc(Type type) => type.GetInterfaces();
    }
}
