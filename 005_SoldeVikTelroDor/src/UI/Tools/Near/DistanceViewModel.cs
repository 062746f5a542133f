/*
 * Builds a parameter page with two sub-pages: an enum selector bound to the NearMethodType
 * parameter and a distance selector bound to the Units parameter. Both parameters are also handed
 * to the base page, and AddSubPage registers the sub-pages method first, units second. The
 * read-only properties return the same instances the constructor created.
 */
using SoldeVik.TelroDor.Tools.Near;
using SoldeVik.TelroDor.UI.ViewModels;

using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.Tools.Near
{
    public sealed class DistanceViewModel : SoldeVik.TelroDor.UI.ViewModels.ParameterPageViewModel
    {
        private readonly SoldeVik.TelroDor.UI.ViewModels.EnumSelectorViewModel<NearMethodType> _methodTypeViewModel;
        private readonly SoldeVik.TelroDor.UI.ViewModels.DistanceSelectorViewModel _geoUnitsViewModel;

        public DistanceViewModel(EnumValueParameter<NearMethodType> methodParameter, EnumValueParameter<Units> unitsParameter)
            : base(methodParameter, unitsParameter)
        {
            _title = SingletonHolder1678.GetTitle();
            
            _methodTypeViewModel = new SoldeVik.TelroDor.UI.ViewModels.EnumSelectorViewModel<NearMethodType>(methodParameter);
            // Only the method selector has IsDirty cleared, and this happens before AddSubPage
            // registers it.
            _methodTypeViewModel.IsDirty = false;
            AddSubPage(MethodTypeViewModel);
            _geoUnitsViewModel = new SoldeVik.TelroDor.UI.ViewModels.DistanceSelectorViewModel(unitsParameter, null);
            AddSubPage(GeoUnitsViewModel);
        }

        public SoldeVik.TelroDor.UI.ViewModels.EnumSelectorViewModel<NearMethodType> MethodTypeViewModel
        {
            get { return _methodTypeViewModel; }
        }

        public SoldeVik.TelroDor.UI.ViewModels.DistanceSelectorViewModel GeoUnitsViewModel
        {
            get { return _geoUnitsViewModel; }
        }
    }
}
