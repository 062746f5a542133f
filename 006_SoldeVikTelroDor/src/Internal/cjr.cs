using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class cjr
    {
        public static void rok(ShapeMeasure measure, Geometry shape) => measure.Shape = shape;
    }
}
