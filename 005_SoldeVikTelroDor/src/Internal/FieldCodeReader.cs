using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The field type of a geodatabase domain.
/// </summary>
internal static class FieldCodeReader
{
    public static FieldType eczq(Domain domain) => domain.GetFieldType();
}
