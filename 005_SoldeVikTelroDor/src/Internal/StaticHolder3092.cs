namespace SoldeVik.TelroDor.Internal;

internal static class StaticHolder3092
{
    public static void SetChecked(FieldParameter parameter, bool add) => parameter.AddField = add;
}
