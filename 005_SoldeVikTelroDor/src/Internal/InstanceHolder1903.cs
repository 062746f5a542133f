namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The default value of a domain's field type.
/// </summary>
internal static class InstanceHolder1903
{
    public static object epfr(DomainDefinition domain) => domain.GetDefaultValue();
}
