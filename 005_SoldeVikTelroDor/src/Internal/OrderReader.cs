using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether a layer's field is visible.
/// </summary>
internal static class OrderReader
{
    public static bool ehqa(FieldDescription description) => description.IsVisible;
}
