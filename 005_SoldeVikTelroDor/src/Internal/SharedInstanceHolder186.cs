using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets the x and y of a point builder.
/// </summary>
internal static class SharedInstanceHolder186
{
    public static void emwi(MapPointBuilderEx builder, double x, double y) => builder.SetValues(x, y);
}
