namespace SoldeVik.TelroDor;

/// <summary>
/// The validation messages of the grid and hull tools, looked up by their names in the part's resources (absent: each gives what the resource manager gives for its name).
/// </summary>
internal static class ValidationStrings
{
    public static string BufferDistanceNoNegativeValues => Properties.Resources.ResourceLookup.GetString(nameof(BufferDistanceNoNegativeValues), Properties.Resources.Culture);

    public static string ValidateErrorNonZero => Properties.Resources.ResourceLookup.GetString(nameof(ValidateErrorNonZero), Properties.Resources.Culture);

    public static string ToolValidateErrorInputSpatialReferenceProjectedRequired => Properties.Resources.ResourceLookup.GetString(nameof(ToolValidateErrorInputSpatialReferenceProjectedRequired), Properties.Resources.Culture);
    public static string ToolValidateErrorValueFieldNotFound => Properties.Resources.ResourceLookup.GetString(nameof(ToolValidateErrorValueFieldNotFound), Properties.Resources.Culture);
    public static string ToolValidateErrorValueFieldNotShapeField => Properties.Resources.ResourceLookup.GetString(nameof(ToolValidateErrorValueFieldNotShapeField), Properties.Resources.Culture);
    public static string ValidateErrorSpatialReferenceMismatch => Properties.Resources.ResourceLookup.GetString(nameof(ValidateErrorSpatialReferenceMismatch), Properties.Resources.Culture);
}
