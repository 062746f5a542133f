using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class buo
    {
        public static double qkc(CIMStroke stroke) => stroke.Width;
    }
}
