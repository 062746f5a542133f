using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The type of a layer's field.
/// </summary>
internal static class FieldTypeResolver
{
    public static ArcGIS.Core.Data.FieldType efhg(FieldDescription description) => description.Type;
}
