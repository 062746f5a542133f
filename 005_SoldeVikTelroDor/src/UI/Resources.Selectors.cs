// Members of the resource class that the fields, extent and GPX options pages read and no designer file of the part holds; the resources
// are absent, so each returns what the part's resource manager gives for its name.
namespace SoldeVik.TelroDor.UI
{
    internal sealed partial class Resources
    {
        internal static string ErrorInvalidFieldsMessage => ResourceManager.GetString(nameof(ErrorInvalidFieldsMessage), resourceCulture);
        internal static string ErrorInvalidFieldMessage => ResourceManager.GetString(nameof(ErrorInvalidFieldMessage), resourceCulture);
        internal static string Placeholder_LetterField => ResourceManager.GetString(nameof(Placeholder_LetterField), resourceCulture);
        internal static string ParameterLabelFields => ResourceManager.GetString(nameof(ParameterLabelFields), resourceCulture);
        internal static string ParameterLabelField => ResourceManager.GetString(nameof(ParameterLabelField), resourceCulture);
        internal static string Common_FieldType_SmallInteger => ResourceManager.GetString(nameof(Common_FieldType_SmallInteger), resourceCulture);
        internal static string Common_FieldType_Integer => ResourceManager.GetString(nameof(Common_FieldType_Integer), resourceCulture);
        internal static string Common_FieldType_Single => ResourceManager.GetString(nameof(Common_FieldType_Single), resourceCulture);
        internal static string Common_FieldType_Double => ResourceManager.GetString(nameof(Common_FieldType_Double), resourceCulture);
        internal static string Common_FieldType_String => ResourceManager.GetString(nameof(Common_FieldType_String), resourceCulture);
        internal static string Common_FieldType_Date => ResourceManager.GetString(nameof(Common_FieldType_Date), resourceCulture);
        internal static string Common_FieldType_OID => ResourceManager.GetString(nameof(Common_FieldType_OID), resourceCulture);
        internal static string Common_FieldType_Geometry => ResourceManager.GetString(nameof(Common_FieldType_Geometry), resourceCulture);
        internal static string Common_FieldType_Blob => ResourceManager.GetString(nameof(Common_FieldType_Blob), resourceCulture);
        internal static string Common_FieldType_Raster => ResourceManager.GetString(nameof(Common_FieldType_Raster), resourceCulture);
        internal static string Common_FieldType_GUID => ResourceManager.GetString(nameof(Common_FieldType_GUID), resourceCulture);
        internal static string Common_FieldType_GlobalID => ResourceManager.GetString(nameof(Common_FieldType_GlobalID), resourceCulture);
        internal static string Common_FieldType_XML => ResourceManager.GetString(nameof(Common_FieldType_XML), resourceCulture);
        internal static string Common_FieldType_BigInteger => ResourceManager.GetString(nameof(Common_FieldType_BigInteger), resourceCulture);
        internal static string Common_FieldType_DateOnly => ResourceManager.GetString(nameof(Common_FieldType_DateOnly), resourceCulture);
        internal static string Common_FieldType_TimeOnly => ResourceManager.GetString(nameof(Common_FieldType_TimeOnly), resourceCulture);
        internal static string Common_FieldType_TimestampOffset => ResourceManager.GetString(nameof(Common_FieldType_TimestampOffset), resourceCulture);
        internal static string UseExtentItemTooltip => ResourceManager.GetString(nameof(UseExtentItemTooltip), resourceCulture);
        internal static string ErrorInvalidValue => ResourceManager.GetString(nameof(ErrorInvalidValue), resourceCulture);
        internal static string ErrorLeftMustBeLessThanOrEqualToTheRightValue => ResourceManager.GetString(nameof(ErrorLeftMustBeLessThanOrEqualToTheRightValue), resourceCulture);
        internal static string ErrorTopMustBeGreaterThanOrEqualToTheBottomValue => ResourceManager.GetString(nameof(ErrorTopMustBeGreaterThanOrEqualToTheBottomValue), resourceCulture);
        internal static string GpxPropertiesTitle => ResourceManager.GetString(nameof(GpxPropertiesTitle), resourceCulture);
        internal static string TimeZoneTextWatermark => ResourceManager.GetString(nameof(TimeZoneTextWatermark), resourceCulture);
    }
}
