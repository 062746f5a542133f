namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The formatter of link values that the plug-in registers.
/// </summary>
internal static class LinkRegistration
{
    public static SegmentFormatterBase<GpxLink> Create() => new SegmentFormatter();
}
