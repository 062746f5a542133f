namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether a domain was modified.
/// </summary>
internal static class InstanceHolder1863
{
    public static bool epez(DomainDefinition domain) => domain.IsModified();
}
