using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder472
    {
        public static string uph(CIMPictureFill fill) => fill.URL;
    }
}
