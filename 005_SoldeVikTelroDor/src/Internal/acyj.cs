using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Names a label class.
/// </summary>
internal static class acyj
{
    public static void efwg(LabelClass labelClass, string name) => labelClass.Name = name;
}
