namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder2095
{
    public static EnvelopeSelectionTool.SelectorCache esyh() => new EnvelopeSelectionTool.SelectorCache();
}
