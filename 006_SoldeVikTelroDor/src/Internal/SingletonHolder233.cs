using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder233
    {
        public static CIMPictureMarker pel(PictureMarkerFactory factory, float scale) => factory.CreateDefaultMarker(scale);
    }
}
