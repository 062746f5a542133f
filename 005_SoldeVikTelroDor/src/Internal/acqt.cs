using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The name of a layer's field.
/// </summary>
internal static class acqt
{
    public static string efha(FieldDescription description) => description.Name;
}
