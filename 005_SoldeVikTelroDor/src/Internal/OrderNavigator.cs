namespace SoldeVik.TelroDor.Internal;

internal static class OrderNavigator
{
    public static SimpleData ehps() => new SimpleData();
}
