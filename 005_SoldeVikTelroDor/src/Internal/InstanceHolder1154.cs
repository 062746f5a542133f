namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder1154
{
    public static TextValidator.FirstCharSelector eprp() => new TextValidator.FirstCharSelector();
}
