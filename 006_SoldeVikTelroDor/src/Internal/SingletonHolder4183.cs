using System;
using System.Globalization;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4183
    {
        public static object vzo(object value) => Convert.ToString(value, CultureInfo.InvariantCulture);
    }
}
