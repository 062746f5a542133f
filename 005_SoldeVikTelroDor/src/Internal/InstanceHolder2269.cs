namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The label of the field page of Find multipart.
/// </summary>
internal static class InstanceHolder2269
{
    public static string Create() => UI.Properties.Resources.XtIdFieldPage_Label;
}
