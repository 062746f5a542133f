namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder3262
{
    public static int dvic(DataSource source, string fieldName) => source.FindField(fieldName);
}
