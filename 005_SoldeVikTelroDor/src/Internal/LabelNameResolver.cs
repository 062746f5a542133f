using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

internal static class LabelNameResolver
{
    public static string egbs(LabelClass labelClass) => labelClass.Name;
}
