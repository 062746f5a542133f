using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder0456
{
    public static double ewyj(LabelClass labelClass) => labelClass.MaximumScale;
}
