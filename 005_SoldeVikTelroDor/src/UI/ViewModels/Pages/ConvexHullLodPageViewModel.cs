/*
 * Wraps one numeric level-of-detail parameter for a settings page and shows it through a distance
 * control child labelled from resources. The page also offers two fixed title strings and a flag
 * for showing slider labels. The child is registered with the base page, disposed with the page,
 * and supplies the page's error text.
 */
using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.UI.ViewModels.Pages
{
    public sealed class ConvexHullLodPageViewModel : 
        ParameterPageViewModel
    {
        private readonly INumericParameter _lodParam;
        private readonly DistanceControlViewModel _lodVM;

        public ConvexHullLodPageViewModel(INumericParameter lelelOfDetailsParam) :
            base(lelelOfDetailsParam)
        {
            _lodParam = lelelOfDetailsParam;
            // The control is built over the same parameter instance that was passed to the base
            // constructor.
            var lodVM = new DistanceControlViewModel(LodParam, null);
            lodVM.Label = ResourceStrings.LevelOfDetailsLabelText;
            _lodVM = lodVM;
            AddChildViewModel(LodVM);
        }

        private bool _showSliderLabels = true;

        protected override void Dispose(bool disposing)
        {
            if (!IsDisposed && disposing)
            {
                if (LodVM is not null)
                {
                    LodVM.Dispose();
                }
            }

            // The base Dispose runs on every call, so base cleanup still happens when disposing is
            // false or the page is already disposed.
            base.Dispose(disposing);
        }
        public override string Error
        {
            get { return PropertyError(LodVM); }
        }

        private INumericParameter LodParam
        {
            get { return _lodParam; }
        }

        public DistanceControlViewModel LodVM
        {
            get { return _lodVM; }
        }

        public string ConvexHullTitle
        {
            get { return ResourceStrings.ConvexHullLabelText; }
        }

        public string DetailedHullTitle
        {
            get { return ResourceStrings.DetailedHullLabelText; }
        }

        public bool ShowSliderLabels
        {
            get { return _showSliderLabels; }
            set
            {
                // Assigning the current value returns before the mutability check, so it raises no
                // PropertyChanged.
                if (value == _showSliderLabels) return;
                VerifyPropertyMutatable(nameof(ShowSliderLabels));
                _showSliderLabels = value;
                NotifyPropertyChanged(nameof(ShowSliderLabels));
            }
        }
    }
}
