using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Creates the page that selects several fields.
/// </summary>
internal static class InstanceHolder1609
{
    public static FieldsSelectorViewModel CreateFieldsSelector(ISelectedFieldsParameter parameter, bool filterOids) => new FieldsSelectorViewModel(parameter, filterOids);
}
