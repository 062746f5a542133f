namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The name of the field a field parameter has selected.
/// </summary>
internal static class FieldNameReader2
{
    public static string GetFieldName(FieldSelector parameter) => parameter.SelectedFieldName;
}
