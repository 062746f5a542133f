namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder2125
{
    public static EnvelopeSelectionTool.EditSelectionContext esyn() => new EnvelopeSelectionTool.EditSelectionContext();
}
