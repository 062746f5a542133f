using System.Globalization;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The validation messages of the overlay tools, looked up by their names in the part's resources (absent: each gives what the
/// resource manager gives for its name).
/// </summary>
internal static class ToolErrors
{
    public static string overlayFeaturesInvalid => Properties.Resources.ResourceLookup.GetString(nameof(overlayFeaturesInvalid), Properties.Resources.Culture);

    public static string overlayGeometryTypeInvalid => Properties.Resources.ResourceLookup.GetString(nameof(overlayGeometryTypeInvalid), Properties.Resources.Culture);

    public static string outputFeatureClassInputInvalid => Properties.Resources.ResourceLookup.GetString(nameof(outputFeatureClassInputInvalid), Properties.Resources.Culture);

    public static string outputFeatureClassOverlayInvalid => Properties.Resources.ResourceLookup.GetString(nameof(outputFeatureClassOverlayInvalid), Properties.Resources.Culture);

    public static string xyToleranceInvalid => Properties.Resources.ResourceLookup.GetString(nameof(xyToleranceInvalid), Properties.Resources.Culture);

    public static string fieldTypeNotSupported => Properties.Resources.ResourceLookup.GetString(nameof(fieldTypeNotSupported), Properties.Resources.Culture);

    public static string multipleRasterFields => Properties.Resources.ResourceLookup.GetString(nameof(multipleRasterFields), Properties.Resources.Culture);

    /// <summary>
    /// The message with the value put in: the resource text where there is one, else the format the caller gives.
    /// </summary>
    public static string genFormattable(object value, string format, string message) =>
        string.Format(CultureInfo.CurrentCulture, string.IsNullOrEmpty(message) ? format : message, value);
}
