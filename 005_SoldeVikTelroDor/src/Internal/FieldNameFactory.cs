using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The name of a field.
/// </summary>
internal static class FieldNameFactory
{
    public static string drse(Field field) => field.Name;
}
