namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder3364
{
    public static void ffko(AlignmentOptions2 options, bool enabled) => options.Enabled = enabled;
}
