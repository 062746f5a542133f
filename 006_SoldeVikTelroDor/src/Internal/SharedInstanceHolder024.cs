using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder024
    {
        public static Type tgs(string typeName) => Type.GetType(typeName);
    }
}
