using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The type of a field.
/// </summary>
internal static class FieldDefinitionResolver
{
    public static FieldType drsg(Field field) => field.FieldType;
}
