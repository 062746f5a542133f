namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The captions of the identified geometry's items, looked up by their names in the part's resources (absent: each gives what the
/// resource manager gives for its name).
/// </summary>
internal static class InfoType
{
    public static string Extents => Properties.Resources.ResourceLookup.GetString(nameof(Extents), Properties.Resources.Culture);

    public static string General_Area => Properties.Resources.ResourceLookup.GetString(nameof(General_Area), Properties.Resources.Culture);

    public static string General_EndPoint => Properties.Resources.ResourceLookup.GetString(nameof(General_EndPoint), Properties.Resources.Culture);

    public static string General_ExteriorRings => Properties.Resources.ResourceLookup.GetString(nameof(General_ExteriorRings), Properties.Resources.Culture);

    public static string General_InteriorRings => Properties.Resources.ResourceLookup.GetString(nameof(General_InteriorRings), Properties.Resources.Culture);

    public static string General_Length => Properties.Resources.ResourceLookup.GetString(nameof(General_Length), Properties.Resources.Culture);

    public static string General_M => Properties.Resources.ResourceLookup.GetString(nameof(General_M), Properties.Resources.Culture);

    public static string General_Part => Properties.Resources.ResourceLookup.GetString(nameof(General_Part), Properties.Resources.Culture);

    public static string General_PartCount => Properties.Resources.ResourceLookup.GetString(nameof(General_PartCount), Properties.Resources.Culture);

    public static string General_PointCount => Properties.Resources.ResourceLookup.GetString(nameof(General_PointCount), Properties.Resources.Culture);

    public static string General_PointN => Properties.Resources.ResourceLookup.GetString(nameof(General_PointN), Properties.Resources.Culture);

    public static string General_RingExterior => Properties.Resources.ResourceLookup.GetString(nameof(General_RingExterior), Properties.Resources.Culture);

    public static string General_RingInterior => Properties.Resources.ResourceLookup.GetString(nameof(General_RingInterior), Properties.Resources.Culture);

    public static string General_SegmentCount => Properties.Resources.ResourceLookup.GetString(nameof(General_SegmentCount), Properties.Resources.Culture);

    public static string General_StartPoint => Properties.Resources.ResourceLookup.GetString(nameof(General_StartPoint), Properties.Resources.Culture);

    public static string General_Type => Properties.Resources.ResourceLookup.GetString(nameof(General_Type), Properties.Resources.Culture);

    public static string General_X => Properties.Resources.ResourceLookup.GetString(nameof(General_X), Properties.Resources.Culture);

    public static string General_XYUnit => Properties.Resources.ResourceLookup.GetString(nameof(General_XYUnit), Properties.Resources.Culture);

    public static string General_Y => Properties.Resources.ResourceLookup.GetString(nameof(General_Y), Properties.Resources.Culture);

    public static string General_Z => Properties.Resources.ResourceLookup.GetString(nameof(General_Z), Properties.Resources.Culture);

    public static string General_ZUnit => Properties.Resources.ResourceLookup.GetString(nameof(General_ZUnit), Properties.Resources.Culture);

    public static string Polygon_X_Max => Properties.Resources.ResourceLookup.GetString(nameof(Polygon_X_Max), Properties.Resources.Culture);

    public static string Polygon_X_Min => Properties.Resources.ResourceLookup.GetString(nameof(Polygon_X_Min), Properties.Resources.Culture);

    public static string Polygon_Y_Max => Properties.Resources.ResourceLookup.GetString(nameof(Polygon_Y_Max), Properties.Resources.Culture);

    public static string Polygon_Y_Min => Properties.Resources.ResourceLookup.GetString(nameof(Polygon_Y_Min), Properties.Resources.Culture);

    public static string Polygon_Z_Max => Properties.Resources.ResourceLookup.GetString(nameof(Polygon_Z_Max), Properties.Resources.Culture);

    public static string Polygon_Z_Min => Properties.Resources.ResourceLookup.GetString(nameof(Polygon_Z_Min), Properties.Resources.Culture);
}
