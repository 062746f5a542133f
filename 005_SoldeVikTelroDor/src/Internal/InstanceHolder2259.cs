using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets the field name of a field page, when one is given.
/// </summary>
internal static class InstanceHolder2259
{
    public static void SetValue(StringViewModel page, string fieldName)
    {
        if (fieldName != null)
            page.Value = fieldName;
    }
}
