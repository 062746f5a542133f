namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets a range domain's minimum.
/// </summary>
internal static class InstanceHolder1594
{
    public static void epuz(RangeDomainImpl domain, object value) => domain.MinValue = value;
}
