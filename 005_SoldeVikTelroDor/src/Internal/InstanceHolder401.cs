namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder401
{
    public static int ebmu(ref int? value) => value.GetValueOrDefault();
}
