using System;
using System.Globalization;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder480
    {
        public static string pxm(object value) => Convert.ToString(value, CultureInfo.InvariantCulture);
    }
}
