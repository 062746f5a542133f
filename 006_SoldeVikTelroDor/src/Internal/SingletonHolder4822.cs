using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4822
    {
        public static bool tam(Type type) => type.IsInterface;
    }
}
