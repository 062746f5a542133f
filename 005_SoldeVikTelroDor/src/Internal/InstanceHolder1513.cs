namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets a domain's name.
/// </summary>
internal static class InstanceHolder1513
{
    public static void epbn(DomainDefinition domain, string name) => domain.Name = name;
}
