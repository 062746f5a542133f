using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class GeometryBufferer
    {
        public static Geometry Project(IGeometryEngine engine, Geometry geometry, double maxDeviation, bool removeDegenerateParts, bool preserveCurves) =>
            engine.Generalize(geometry, maxDeviation, removeDegenerateParts, preserveCurves);
    }
}
