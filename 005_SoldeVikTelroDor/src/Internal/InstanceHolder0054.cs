using SoldeVik.TelroDor.Enums;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A domain's field type.
/// </summary>
internal static class InstanceHolder0054
{
    public static DomainFieldType epjd(DomainDefinition domain) => domain.FieldType;
}
