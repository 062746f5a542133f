using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class ShapeWriter
    {
        public static void SetShape(ShapeMeasure measure, Geometry shape) => measure.Shape = shape;
    }
}
