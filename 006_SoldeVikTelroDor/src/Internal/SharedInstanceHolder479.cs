using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder479
    {
        public static string upv(CIMPictureStroke stroke) => stroke.URL;
    }
}
