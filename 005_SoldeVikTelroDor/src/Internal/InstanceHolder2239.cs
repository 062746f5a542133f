using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets whether the field page's field is added to the output.
/// </summary>
internal static class InstanceHolder2239
{
    public static void SetValue(StringViewModel page, bool addField)
    {
        if (page.PrimaryParam is FieldParameter field)
            field.AddField = addField;
    }
}
