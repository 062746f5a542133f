using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder364
    {
        public static string pon(CIMFeatureTable table) => table.DisplayField;
    }
}
