using SoldeVik.TelroDor.Enums;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets a domain's merge policy.
/// </summary>
internal static class InstanceHolder1543
{
    public static void epbt(DomainDefinition domain, DomainMergePolicy policy) => domain.MergePolicy = policy;
}
