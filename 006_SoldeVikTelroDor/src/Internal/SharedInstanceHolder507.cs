using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder507
    {
        public static void urz(CIMPictureStroke stroke, CIMColor color) => stroke.TintColor = color;
    }
}
