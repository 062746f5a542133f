using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder476
    {
        public static CIMColor upp(CIMPictureFill fill) => fill.TintColor;
    }
}
