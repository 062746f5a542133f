namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder2368
{
    public static string Create() => UI.Properties.Resources.XtIdentity_OverlayFields_TextFilterDescription;
}
