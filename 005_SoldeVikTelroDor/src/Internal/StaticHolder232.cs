namespace SoldeVik.TelroDor.Internal;

internal static class StaticHolder232
{
    public static void SetUnits(NumericParameter parameter, XtAreaUnits units) => parameter.AreaUnits = units;
}
