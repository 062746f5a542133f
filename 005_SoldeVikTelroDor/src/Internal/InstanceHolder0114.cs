using System.Globalization;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Every date and time pattern of a culture's formats.
/// </summary>
internal static class InstanceHolder0114
{
    public static string[] epjp(DateTimeFormatInfo formatInfo) => formatInfo.GetAllDateTimePatterns();
}
