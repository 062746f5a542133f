namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Writes a parameter's value in its text form.
/// </summary>
internal static class DatasetWriter
{
    public static void SetValueText(IParameter parameter, string text) => parameter.ValueAsText = text;

    public static void evbx(IParameter parameter, string text) => parameter.ValueAsText = text;

    public static void Write(IParameter parameter, string text) => parameter.ValueAsText = text;
}
