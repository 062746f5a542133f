/*
 * Chooses which elements to show: all, selected or filtered. All is the default.
 */
namespace SoldeVik.TelroDor.UI.ViewModels.IdentifyPro
{
    public enum ElementsDisplayType
    {
        All,
        Selected,
        Filtered
    }
}
