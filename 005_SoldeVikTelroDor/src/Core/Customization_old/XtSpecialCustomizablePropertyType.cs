/*
 * Lists the special kinds a customizable property can have; None is 0, the value of an unset
 * field.
 */
namespace SoldeVik.TelroDor.Core.Customization_old
{
    public enum XtSpecialCustomizablePropertyType
    {
        None = 0,
        SmartAddDataFilters = 1,
        Directory = 2,
        MetadataTemplateCustomizer = 3,
        UIScale = 4,
        FontScale = 5,
        VerticalScale = 6,
        ShowLeftPanel = 7,
        Folder = 8
    }
}
