/*
 * Marks a multipart-feature options page complete based on its visibility and its sub-page values.
 */
using System.Linq;
using SoldeVik.TelroDor.UI.ViewModels;
using SoldeVik.TelroDor.UI.ViewModels.Pages;

namespace SoldeVik.TelroDor.UI.Tools.FindMultipartFeatures
{
    public class FindMultipartOptionsViewModel(string title = "", params ParameterPageViewModel[] controls) : OptionsPageViewModel(title, controls)
    {
        /// <summary>
        /// Requires visibility plus any true boolean or any string that is neither null nor
        /// "&lt;None&gt;"; an empty string still counts.
        /// </summary>
        public override bool Complete => Visible && ((SubPages.OfType<BooleanViewModel>().Any(x => x.Value) || SubPages.OfType<StringViewModel>().Any(x => x.Value is not "<None>" and not null)));
    }
}
