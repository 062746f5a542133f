namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Converts a value to the type of a domain's values; false where it can't.
/// </summary>
internal static class InstanceHolder1743
{
    public static bool epdh(DomainDefinition domain, object value, ref object converted) => domain.TryConvertValue(value, out converted);
}
