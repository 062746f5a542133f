/*
 * Options page with no parameters of its own; it only sets its title.
 */
namespace SoldeVik.TelroDor.UI.ViewModels.Pages;

public sealed class SplitOverlappingPolygonsOptionsPageViewModel : ParameterPageViewModel
{
    public SplitOverlappingPolygonsOptionsPageViewModel()
        : base()
    {
        _title = Strings.OptionsPage;
    }
}
