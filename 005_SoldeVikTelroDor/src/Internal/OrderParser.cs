namespace SoldeVik.TelroDor.Internal;

internal static class OrderParser
{
    public static void ehpw(SimpleData data, string name) => data.Name = name;
}
