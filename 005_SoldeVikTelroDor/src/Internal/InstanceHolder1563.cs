using SoldeVik.TelroDor.Enums;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The domain field type of a host field type.
/// </summary>
internal static class InstanceHolder1563
{
    public static DomainFieldType epbx(ArcGIS.Core.Data.FieldType fieldType) => fieldType.FromArcGisFieldType();
}
