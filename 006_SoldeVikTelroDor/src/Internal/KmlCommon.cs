using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class KmlCommon
    {
        // Where a line's or area's label is placed: its centroid.
        public static MapPoint GetLabelPoint(Geometry shape) => GeometryEngine.Instance.Centroid(shape);
    }
}
