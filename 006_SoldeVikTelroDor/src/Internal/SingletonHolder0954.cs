using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0954
    {
        public static Geometry Invoke(ShapeMeasure measure) => measure.Shape;
    }
}
