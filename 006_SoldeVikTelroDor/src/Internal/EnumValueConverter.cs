using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class EnumValueConverter
    {
        public static object ToEnum(Type enumType, object value) => Enum.ToObject(enumType, value);
    }
}
