namespace SoldeVik.TelroDor.Internal;

internal static class ayl
{
    public static string gwo(ParameterBinding binding) => binding.Label;
}
