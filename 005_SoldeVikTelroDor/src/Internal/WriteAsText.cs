namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The texts shown for a boolean parameter's values.
/// </summary>
internal static class WriteAsText
{
    public static string DefaultTrueValue => bool.TrueString;

    public static string DefaultFalseValue => bool.FalseString;
}
