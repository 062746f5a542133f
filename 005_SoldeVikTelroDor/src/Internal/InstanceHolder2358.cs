namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder2358
{
    public static string Create() => UI.Properties.Resources.XtIdentity_OverlayFields_TextFilterWatermark;
}
