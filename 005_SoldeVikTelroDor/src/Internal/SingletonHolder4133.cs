using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder4133
{
    public static Geometry Invoke(IGeometryEngine engine, Geometry geometry, double maxDeviation, bool removeDegenerateParts, bool preserveCurves) => engine.Generalize(geometry, maxDeviation, removeDegenerateParts, preserveCurves);
}
