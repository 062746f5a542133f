using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The alias of a layer's field.
/// </summary>
internal static class OrderRouter
{
    public static string ehqc(FieldDescription description) => description.Alias;
}
