namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder457
{
    public static bool dvse(SelectionParameters parameters) => parameters.FilterEnabled;
}
