namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether a nullable value holds a value.
/// </summary>
internal static class NullableHasValueChecker
{
    public static bool HasValue(ref double? value) => value.HasValue;
}
