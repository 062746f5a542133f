using System.Linq;
using SoldeVik.TelroDor.UI.ViewModels;
using SoldeVik.TelroDor.UI.ViewModels.Pages;

namespace SoldeVik.TelroDor.UI.Tools.FindMultipartFeatures
{
    public class FindMultipartOptionsViewModel(string title = "", params ParameterPageViewModel[] controls) : OptionsPageViewModel(title, controls)
    {
        public override bool Complete => Enabled && ((SubPages.OfType<BooleanViewModel>().Any(x => x.Value) || SubPages.OfType<IdFieldViewModel>().Any(x => x.IDField is not "<None>" and not null)));
    }
}
