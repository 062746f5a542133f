using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder539
    {
        public static MapPoint Invoke(ReadOnlyPointCollection points, int index) => points[index];
    }
}
