namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The value of a geometry information item.
/// </summary>
internal static class SharedHolder475
{
    public static object GetValue(IInfoItem item) => item.Value;
}
