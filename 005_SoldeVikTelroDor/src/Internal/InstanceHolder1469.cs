using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Creates the page that selects fields.
/// </summary>
internal static class InstanceHolder1469
{
    public static FieldsSelectorViewModel CreateFieldsSelector(IFieldParameter parameter) => new FieldsSelectorViewModel(parameter);
}
