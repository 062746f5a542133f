using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder329
    {
        public static CIMStroke plv(ISymbolFactory factory) => factory.DefaultStroke;
    }
}
