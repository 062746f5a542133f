using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder239
    {
        public static CIMPolygonSymbol pex(ISymbolFactory factory, CIMFill fill, CIMStroke stroke) => factory.MakePolygonSymbol(fill, stroke);
    }
}
