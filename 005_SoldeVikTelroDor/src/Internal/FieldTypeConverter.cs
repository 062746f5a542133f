using SoldeVik.TelroDor.Objects.Data;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Turns the host's field type into the part's.
/// </summary>
internal static class FieldTypeConverter
{
    public static FieldType drsi(ArcGIS.Core.Data.FieldType type) => type.ObtainProxy();
}
