namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The labels of the fields a KML import writes, read by their resource names (absent resources: what the part's resource manager gives).
/// </summary>
internal static class KmlLabels
{
    public static string Name => Properties.Resources.ResourceLookup.GetString("KmlLabelName", Properties.Resources.Culture);
    public static string Description => Properties.Resources.ResourceLookup.GetString("KmlLabelDescription", Properties.Resources.Culture);
    public static string Visibility => Properties.Resources.ResourceLookup.GetString("KmlLabelVisibility", Properties.Resources.Culture);
    public static string Open => Properties.Resources.ResourceLookup.GetString("KmlLabelOpen", Properties.Resources.Culture);
    public static string Color => Properties.Resources.ResourceLookup.GetString("KmlLabelColor", Properties.Resources.Culture);
    public static string Width => Properties.Resources.ResourceLookup.GetString("KmlLabelWidth", Properties.Resources.Culture);
    public static string Fill => Properties.Resources.ResourceLookup.GetString("KmlLabelFill", Properties.Resources.Culture);
    public static string Label => Properties.Resources.ResourceLookup.GetString("KmlLabelLabel", Properties.Resources.Culture);
    public static string AltitudeMode => Properties.Resources.ResourceLookup.GetString("KmlLabelAltitudeMode", Properties.Resources.Culture);
    public static string Tessellate => Properties.Resources.ResourceLookup.GetString("KmlLabelTessellate", Properties.Resources.Culture);
    public static string Altitude => Properties.Resources.ResourceLookup.GetString("KmlLabelAltitude", Properties.Resources.Culture);
    public static string Extrude => Properties.Resources.ResourceLookup.GetString("KmlLabelExtrude", Properties.Resources.Culture);
    public static string FieldPrefix => Properties.Resources.ResourceLookup.GetString("KmlLabelFieldPrefix", Properties.Resources.Culture);
}
