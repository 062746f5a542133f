using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Tells the field types whose values a row processor doesn't copy.
/// </summary>
internal static class FieldConverter
{
    public static bool IsUnsupported(FieldType fieldType) => fieldType == FieldType.Blob || fieldType == FieldType.Raster || fieldType == FieldType.XML;
}
