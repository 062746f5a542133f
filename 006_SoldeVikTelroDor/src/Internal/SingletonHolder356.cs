using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder356
    {
        public static void pnx(StyleSettings settings, CIMColor color) => settings.Color = color;
    }
}
