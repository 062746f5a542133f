namespace SoldeVik.TelroDor.Internal;

internal static class ParameterResetter
{
    public static void cunq(IParameter parameter, bool enabled) => parameter.Enabled = enabled;

    public static void Reset(IParameter parameter, bool enabled) => parameter.Enabled = enabled;

    /// <summary>
    /// Shows or hides a parameter.
    /// </summary>
    public static void SetVisible(IParameter parameter, bool visible) => parameter.IsVisible = visible;
}
