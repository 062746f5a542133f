namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets a domain's original description.
/// </summary>
internal static class InstanceHolder1603
{
    public static void epcf(DomainDefinition domain, string description) => domain.OriginalDescription = description;
}
