using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder0466
{
    public static double ewyl(LabelClass labelClass) => labelClass.MinimumScale;
}
