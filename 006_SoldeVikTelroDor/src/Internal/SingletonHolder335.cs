using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder335
    {
        public static float pmh(CIMColor color) => color.Alpha;
    }
}
