using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class PointSelector
    {
        public static ShapeMeasure Select(GeodesicSolver solver, MapPoint point, bool project) => solver.ConvertGeometry(point, project);
    }
}
