using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder360
    {
        public static void pof(LabelSettings settings, CIMLabelClass[] labelClasses) => settings.LabelClasses = labelClasses;
    }
}
