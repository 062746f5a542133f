using SoldeVik.TelroDor.Enums;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets a domain's field type.
/// </summary>
internal static class InstanceHolder1573
{
    public static void epbz(DomainDefinition domain, DomainFieldType fieldType) => domain.FieldType = fieldType;
}
