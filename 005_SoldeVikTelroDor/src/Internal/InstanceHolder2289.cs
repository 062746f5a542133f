namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The watermark of the field name box of Find multipart.
/// </summary>
internal static class InstanceHolder2289
{
    public static string Create() => UI.Properties.Resources.XtFieldsControl_Watermark;
}
