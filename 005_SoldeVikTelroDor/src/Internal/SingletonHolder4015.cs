using System.Globalization;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The date and time formats of the current culture.
/// </summary>
internal static class SingletonHolder4015
{
    public static DateTimeFormatInfo cypa() => DateTimeFormatInfo.CurrentInfo;
}
