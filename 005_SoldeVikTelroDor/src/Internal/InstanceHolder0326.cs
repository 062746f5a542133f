using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder0326
{
    public static void ewxj(LabelClass labelClass, double scale) => labelClass.SetMaximumScale(scale);
}
