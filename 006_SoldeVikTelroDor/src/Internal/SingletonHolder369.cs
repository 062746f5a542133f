using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder369
    {
        public static TimeSettings pox(CIMBaseLayer layer) => KmlConverter.ToKmlTimeSpan(layer);
    }
}
