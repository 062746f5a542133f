namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A domain's original name.
/// </summary>
internal static class InstanceHolder1593
{
    public static string epcd(DomainDefinition domain) => domain.OriginalName;
}
