using SoldeVik.TelroDor.Enums;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A domain's original split policy.
/// </summary>
internal static class InstanceHolder1653
{
    public static DomainSplitPolicy epcp(DomainDefinition domain) => domain.DefaultSplitPolicy;
}
