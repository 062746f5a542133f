using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder509
    {
        public static void usd(CIMPictureFill fill, CIMColor color) => fill.TintColor = color;
    }
}
