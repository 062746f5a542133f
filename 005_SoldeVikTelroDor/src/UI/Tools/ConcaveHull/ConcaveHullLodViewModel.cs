using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.UI.ViewModels;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.Tools.ConcaveHull
{
    public sealed class ConcaveHullLodViewModel : ParameterPageViewModel
    {
        private bool _showSliderLabels = true;

        public ConcaveHullLodViewModel(IRangeParameter lelelOfDetailsParam) : base(new IParameter[] { lelelOfDetailsParam })
        {
            DistanceSelectorViewModel lodVM = InstanceHolder1049.Create(lelelOfDetailsParam);
            LodSelectorConfigurator.Apply(lodVM, LodSelectorSetting.Get());
            LodVM = lodVM;
            ViewModelBinder.Bind(this, LodVMAccessor.Get(this));
        }

        public override string Error
        {
            get { return InstanceHolder3718.GetError(LodVMAccessor.Get(this)); }
        }

        public DistanceSelectorViewModel LodVM { get; }

        public string ConvexHullTitle
        {
            get { return ConvexHullTitleText.Get(); }
        }

        public string DetailedHullTitle
        {
            get { return DetailedHullTitleText.Get(); }
        }

        public bool ShowSliderLabels
        {
            get { return _showSliderLabels; }
            set { SetProperty(ref _showSliderLabels, value); }
        }
    }
}
