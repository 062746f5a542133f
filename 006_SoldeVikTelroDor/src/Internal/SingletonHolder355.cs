using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder355
    {
        public static CIMColor pnv(CIMFeatureLayer layer) => layer.SelectionColor;
    }
}
