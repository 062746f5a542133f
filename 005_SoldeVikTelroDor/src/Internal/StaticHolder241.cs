namespace SoldeVik.TelroDor.Internal;

internal static class StaticHolder241
{
    public static void SetUnits(LinearUnitParameter parameter, Units units) => parameter.SelectedUnits = units;
}
