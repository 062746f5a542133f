namespace SoldeVik.TelroDor;

/// <summary>
/// The messages of the interpolation (IDW) worker, looked up by their names in the part's resources (absent: each gives what the resource manager gives for its name).
/// </summary>
internal static class InterpolationMessages
{
    public static string Error_FieldDoesNotExists => Properties.Resources.ResourceLookup.GetString(nameof(Error_FieldDoesNotExists), Properties.Resources.Culture);

    public static string Error_FieldDoesNotExists_Spatial => Properties.Resources.ResourceLookup.GetString(nameof(Error_FieldDoesNotExists_Spatial), Properties.Resources.Culture);

    public static string IDWTaskClippingPolyNotOverlap => Properties.Resources.ResourceLookup.GetString(nameof(IDWTaskClippingPolyNotOverlap), Properties.Resources.Culture);

    public static string InterpolatingDataset => Properties.Resources.ResourceLookup.GetString(nameof(InterpolatingDataset), Properties.Resources.Culture);

    public static string NoFeatureFoundInTheMask => Properties.Resources.ResourceLookup.GetString(nameof(NoFeatureFoundInTheMask), Properties.Resources.Culture);

    public static string NotEnoughPoints => Properties.Resources.ResourceLookup.GetString(nameof(NotEnoughPoints), Properties.Resources.Culture);

    public static string OneFeatureFoundInTheMask => Properties.Resources.ResourceLookup.GetString(nameof(OneFeatureFoundInTheMask), Properties.Resources.Culture);

    public static string ReadingMaskFeatures => Properties.Resources.ResourceLookup.GetString(nameof(ReadingMaskFeatures), Properties.Resources.Culture);
}
