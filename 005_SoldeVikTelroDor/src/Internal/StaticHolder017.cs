namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets a parameter's value from its text (null clears it).
/// </summary>
internal static class StaticHolder017
{
    public static void SetValue(IParameter parameter, object value) => parameter.ValueAsText = value?.ToString();
}
