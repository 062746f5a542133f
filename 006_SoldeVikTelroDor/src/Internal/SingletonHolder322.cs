using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder322
    {
        public static CIMPictureMarker plh(PictureMarkerFactory factory, string url, float scale, float offsetY, CIMColor color) => factory.CreateMarker(url, scale, offsetY, color);
    }
}
