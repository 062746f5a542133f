using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Creates the page that names the id field a tool adds, set to the tool's default name when one is given.
/// </summary>
internal static class InstanceHolder1099
{
    public static StringViewModel CreateIdField(FieldParameter parameter, string defaultFieldName)
    {
        var page = new StringViewModel(parameter);
        if (defaultFieldName != null)
            parameter.Value = defaultFieldName;
        return page;
    }

    public static StringViewModel CreateFieldPage(FieldParameter parameter, string defaultFieldName) => CreateIdField(parameter, defaultFieldName);
}
