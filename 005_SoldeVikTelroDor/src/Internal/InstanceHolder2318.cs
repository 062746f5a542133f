namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder2318
{
    public static string Create() => UI.Properties.Resources.XtIdentity_InputFields_TextFilterWatermark;
}
