using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A label class's expression.
/// </summary>
internal static class InstanceHolder0436
{
    public static string ewyf(LabelClass labelClass) => labelClass.Expression;
}
