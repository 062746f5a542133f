namespace SoldeVik.TelroDor.Internal;

internal static class vth
{
    public static KeyedValidationResults<string> drmq() => new KeyedValidationResults<string>();
}
