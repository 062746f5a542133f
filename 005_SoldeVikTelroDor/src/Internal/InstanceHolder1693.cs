using SoldeVik.TelroDor.Enums;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A domain's original merge policy.
/// </summary>
internal static class InstanceHolder1693
{
    public static DomainMergePolicy epcx(DomainDefinition domain) => domain.DefaultMergePolicy;
}
