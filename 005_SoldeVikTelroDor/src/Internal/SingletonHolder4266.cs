using System;
using System.Globalization;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A copied value as a whole number.
/// </summary>
internal static class SingletonHolder4266
{
    public static int dbrz(object value) => Convert.ToInt32(value, CultureInfo.InvariantCulture);
}
