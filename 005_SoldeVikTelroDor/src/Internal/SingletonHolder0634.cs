namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder0634
{
    public static bool cnkr(ref bool? value) => value.GetValueOrDefault();
}
