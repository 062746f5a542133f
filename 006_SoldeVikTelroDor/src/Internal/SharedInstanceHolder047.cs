using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder047
    {
        public static bool tim(Type enumType, object value) => Enum.IsDefined(enumType, value);
    }
}
