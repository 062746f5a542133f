namespace SoldeVik.TelroDor.Internal;

internal static class StaticHolder229
{
    public static XtAreaUnits GetUnits(NumericParameter parameter) => parameter.AreaUnits;
}
