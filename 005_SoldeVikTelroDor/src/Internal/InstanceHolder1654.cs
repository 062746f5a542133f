using SoldeVik.TelroDor.Enums;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether a domain field type holds other than numbers.
/// </summary>
internal static class InstanceHolder1654
{
    public static bool epvl(DomainFieldType fieldType) => fieldType.ToDomainValueType() != DomainValueType.Numeric;
}
