using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder483
    {
        public static CIMSymbolReference pxs(CIMLabelClass labelClass) => labelClass.TextSymbol;
    }
}
