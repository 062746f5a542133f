using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder381
    {
        public static MapGrid ppv(int width, int height, Envelope extent) => new MapGrid(width, height, extent);
    }
}
