namespace SoldeVik.TelroDor.Internal;

internal static class ayc
{
    public static string gvw(ParameterBinding binding) => binding.CustomizableHeader;
}
