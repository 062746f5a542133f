using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder280
    {
        public static CIMTextSymbol pib(ISymbolFactory factory, CIMColor color, double fontSize) => factory.MakeTextSymbol(color, fontSize);
    }
}
