namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A range domain's minimum.
/// </summary>
internal static class InstanceHolder1604
{
    public static object epvb(RangeDomainImpl domain) => domain.MinValue;
}
