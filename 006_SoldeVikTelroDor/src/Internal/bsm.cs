using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class bsm
    {
        public static CIMSymbolReference qfy(StyleSettings settings) => settings.SymbolReference;
    }
}
