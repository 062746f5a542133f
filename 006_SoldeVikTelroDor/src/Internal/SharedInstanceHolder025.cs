using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder025
    {
        public static object CreateInstance(Type type) => Activator.CreateInstance(type);

    }
}
