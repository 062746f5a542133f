namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A range domain's maximum.
/// </summary>
internal static class InstanceHolder1624
{
    public static object epvf(RangeDomainImpl domain) => domain.MaxValue;
}
