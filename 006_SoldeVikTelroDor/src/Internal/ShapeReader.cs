using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class ShapeReader
    {
        public static Geometry GetShape(ShapeMeasure measure) => measure.Shape;
    }
}
