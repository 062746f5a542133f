using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3904
    {
        public static PolygonShape xmy(FeatureCodec codec) => codec.Read();

        public static Polyline xna(PolygonShape shape) => shape.ToPolyline();
    }
}
