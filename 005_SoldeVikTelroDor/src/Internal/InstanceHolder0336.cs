using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder0336
{
    public static void ewxl(LabelClass labelClass, double scale) => labelClass.SetMinimumScale(scale);
}
