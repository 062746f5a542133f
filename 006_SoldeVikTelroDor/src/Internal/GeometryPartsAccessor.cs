using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class GeometryPartsAccessor
    {
        public static ReadOnlyPartCollection nqw(Multipart multipart) => multipart.Parts;

    }
}
