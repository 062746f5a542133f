namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder2338
{
    public static string Create() => UI.Properties.Resources.XtIdentity_InputFields_TextFilterDescription;
}
