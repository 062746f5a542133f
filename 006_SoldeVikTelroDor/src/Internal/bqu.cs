using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class bqu
    {
        public static bool qco(CIMLabelClass labelClass) => labelClass.Visibility;
    }
}
