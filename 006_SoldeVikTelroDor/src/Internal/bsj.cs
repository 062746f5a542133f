using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class bsj
    {
        public static CIMLabelClass[] qfs(LabelSettings settings) => settings.LabelClasses;
    }
}
