using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder334
    {
        public static CIMColor pmf(CIMTextSymbol symbol) => symbol.GetColor();
    }
}
