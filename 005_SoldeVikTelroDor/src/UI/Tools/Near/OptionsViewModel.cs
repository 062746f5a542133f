/*
 * Builds a parameter page from a feature-count parameter and a search-radius parameter. Both are
 * passed to the base page, and each is wrapped in its own DistanceSelectorViewModel sub-page,
 * added count first and radius second. The get-only properties are set once in the constructor, so
 * they always return those two instances.
 */
using SoldeVik.TelroDor.Tools.Near;
using SoldeVik.TelroDor.UI.ViewModels;

using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.Tools.Near
{
    public sealed class OptionsViewModel : SoldeVik.TelroDor.UI.ViewModels.ParameterPageViewModel
    {
        public OptionsViewModel(IParameter nearFeaturesCountParameter, LinearUnitParameter searchRadiusParameter) :
          base(nearFeaturesCountParameter, searchRadiusParameter)
        {
            _title = SingletonHolder1718.GetTitle();
            NearestFeaturesCountViewModel = new SoldeVik.TelroDor.UI.ViewModels.DistanceSelectorViewModel(nearFeaturesCountParameter);
            AddSubPage(NearestFeaturesCountViewModel);
            SearchRadiusViewModel = new SoldeVik.TelroDor.UI.ViewModels.DistanceSelectorViewModel(searchRadiusParameter);
            AddSubPage(SearchRadiusViewModel);
        }

        public SoldeVik.TelroDor.UI.ViewModels.DistanceSelectorViewModel NearestFeaturesCountViewModel { get; }

        public SoldeVik.TelroDor.UI.ViewModels.DistanceSelectorViewModel SearchRadiusViewModel { get; }
    }
}
