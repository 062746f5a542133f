namespace SoldeVik.TelroDor.Internal;

internal static class LabeledIdFactory
{
    public static LabeledId Create() => new LabeledId();
}
