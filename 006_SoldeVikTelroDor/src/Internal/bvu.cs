using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class bvu
    {
        public static void qmo(CIMColor color, float alpha) => color.Alpha = alpha;
    }
}
