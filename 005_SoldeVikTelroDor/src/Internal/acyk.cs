using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets a label class's expression.
/// </summary>
internal static class acyk
{
    public static void efwi(LabelClass labelClass, string expression) => labelClass.SetExpression(expression);
}
