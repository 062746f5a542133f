/*
 * Tags what kind of value a property holds, from strings, numbers and booleans to directories,
 * colors, symbols and spatial references.
 */
namespace SoldeVik.TelroDor.UI.View
{
    public enum XtPropertyType
    {
        String,
        Int,
        Double,
        SpatialReference,
        Enum,
        Symbol,
        Bool,
        AddField,
        Directory,
        Color,
        ColorScheme,
        SmartAddDataFilters,
        MetadataTemplateCustomizer,
        UIScale,
        Folder
    }
}
