using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder349
    {
        public static CIMRenderer pnj(CIMFeatureLayer layer) => layer.Renderer;
    }
}
