using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Objects.Data;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The field type of a domain's field type.
/// </summary>
internal static class InstanceHolder1074
{
    public static FieldType epqz(DomainFieldType type) => type.ToFieldType();
}
