using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder5104
    {
        public static Stage xwe(GeometryType type) => type.ToShapeKind();
    }
}
