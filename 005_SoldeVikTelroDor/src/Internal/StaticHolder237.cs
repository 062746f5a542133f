namespace SoldeVik.TelroDor.Internal;

internal static class StaticHolder237
{
    public static Units cwpw(LinearUnitParameter parameter) => parameter.SelectedUnits;

    public static Units GetUnits(LinearUnitParameter parameter) => parameter.SelectedUnits;
}
