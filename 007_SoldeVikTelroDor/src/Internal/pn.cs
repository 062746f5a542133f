namespace SoldeVik.TelroDor.Internal;

internal static class pn
{
    public static bd eeu(CallResult engine) => engine.OpenSession();
}
