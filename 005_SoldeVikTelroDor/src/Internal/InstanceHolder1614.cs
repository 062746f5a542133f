namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets a range domain's maximum.
/// </summary>
internal static class InstanceHolder1614
{
    public static void epvd(RangeDomainImpl domain, object value) => domain.MaxValue = value;
}
