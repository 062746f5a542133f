namespace SoldeVik.TelroDor.Internal;

internal static class OrderQueue
{
    public static void ehpy(SimpleData data, string value) => data.Value = value;
}
