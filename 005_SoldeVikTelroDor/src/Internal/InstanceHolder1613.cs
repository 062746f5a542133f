namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A domain's original description.
/// </summary>
internal static class InstanceHolder1613
{
    public static string epch(DomainDefinition domain) => domain.OriginalDescription;
}
