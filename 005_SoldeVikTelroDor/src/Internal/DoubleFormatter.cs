
namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A number as text in the format given.
/// </summary>
internal static class DoubleFormatter
{
    public static string Format(ref double value, string format) => value.ToString(format);
}
