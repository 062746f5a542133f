namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Shows or hides a parameter.
/// </summary>
internal static class ParameterResetter
{
    public static void SetVisible(IParameter parameter, bool visible) => parameter.IsVisible = visible;
}
