using SoldeVik.TelroDor.Enums;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets a domain's split policy.
/// </summary>
internal static class InstanceHolder1533
{
    public static void epbr(DomainDefinition domain, DomainSplitPolicy policy) => domain.SplitPolicy = policy;
}
