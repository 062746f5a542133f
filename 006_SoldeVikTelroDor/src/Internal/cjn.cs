using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class cjn
    {
        public static Geometry roc(ShapeMeasure measure) => measure.Shape;
    }
}
