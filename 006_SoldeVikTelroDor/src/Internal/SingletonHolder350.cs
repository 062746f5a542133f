using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder350
    {
        public static void pnl(StyleSettings settings, CIMRenderer renderer) => settings.Renderer = renderer;
    }
}
