using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder481
    {
        public static CIMColor upz(CIMPictureStroke stroke) => stroke.TintColor;
    }
}
