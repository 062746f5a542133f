namespace SoldeVik.TelroDor;

/// <summary>
/// The messages of the raster span worker, looked up by their names in the part's resources (absent: each gives what the resource manager gives for its name).
/// </summary>
internal static class Res
{
    public static string ErrEmptyExtent2Polygo => Properties.Resources.ResourceLookup.GetString(nameof(ErrEmptyExtent2Polygo), Properties.Resources.Culture);

    public static string ErrNoTarget => Properties.Resources.ResourceLookup.GetString(nameof(ErrNoTarget), Properties.Resources.Culture);

    public static string ErrTargetMustNotBeEmpty => Properties.Resources.ResourceLookup.GetString(nameof(ErrTargetMustNotBeEmpty), Properties.Resources.Culture);

    public static string ErrValueFieldNotFound => Properties.Resources.ResourceLookup.GetString(nameof(ErrValueFieldNotFound), Properties.Resources.Culture);

    public static string MsgBuildingRaster => Properties.Resources.ResourceLookup.GetString(nameof(MsgBuildingRaster), Properties.Resources.Culture);

    public static string MsgCalculatingExtent => Properties.Resources.ResourceLookup.GetString(nameof(MsgCalculatingExtent), Properties.Resources.Culture);

    public static string MsgSelectTargetFeatures => Properties.Resources.ResourceLookup.GetString(nameof(MsgSelectTargetFeatures), Properties.Resources.Culture);

    public static string MsgSelectTargetFeatures2 => Properties.Resources.ResourceLookup.GetString(nameof(MsgSelectTargetFeatures2), Properties.Resources.Culture);
}
