using System.Linq;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.UI.Tools.FindMultipartFeatures
{
    public class FindMultipartOptionsViewModel(string title = "", params ParameterPageViewModel[] controls) : OptionsViewModel(title, controls)
    {
        public override bool Complete => Enabled && ((Controls.OfType<BooleanViewModel>().Any(x => x.Value) || Controls.OfType<IdFieldViewModel>().Any(x => x.IDField is not "<None>" and not null)));
    }
}
