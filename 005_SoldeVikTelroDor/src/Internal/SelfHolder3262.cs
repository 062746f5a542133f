namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder3262
{
    public static int dvic(DataSource source, string fieldName) => source.FindField(fieldName);

    public static int GetFieldIndex(DataSource source, string fieldName) => source.FindField(fieldName);
}
