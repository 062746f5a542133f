namespace SoldeVik.TelroDor.Internal;

internal static class NoticePlanner
{
    public static string ehnu(SimpleField field) => field.Name;
}
