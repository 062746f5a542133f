using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Creates the page that selects fields and their sort order.
/// </summary>
internal static class InstanceHolder2129
{
    public static FieldsSelectorSortableViewModel CreateSortableFieldsSelector(ISelectedFieldsParameter parameter, bool filterOids) => new FieldsSelectorSortableViewModel(parameter, filterOids);
}
