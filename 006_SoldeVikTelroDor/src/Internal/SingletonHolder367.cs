using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder367
    {
        public static AltitudeSettings pot(CIMBaseLayer layer) => KmlConverter.ToKmlAltitude(layer);
    }
}
