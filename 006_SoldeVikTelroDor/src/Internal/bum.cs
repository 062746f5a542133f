using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class bum
    {
        public static CIMColor qjy(CIMSolidStroke stroke) => stroke.Color;
    }
}
