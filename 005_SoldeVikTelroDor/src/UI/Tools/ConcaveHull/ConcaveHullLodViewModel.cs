/*
 * Drives the concave hull level-of-detail page around a single range parameter. That parameter is
 * the base page's only parameter and also feeds a DistanceSelectorViewModel with units hidden,
 * added as the sole sub page. The page's Error comes from that selector alone.
 */
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.UI.ViewModels;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.Tools.ConcaveHull
{
    public sealed class ConcaveHullLodViewModel : ParameterPageViewModel
    {
        /// <summary>
        /// Starts true, so slider labels show until a caller sets this to false; the setter raises
        /// its change notification through SetProperty.
        /// </summary>
        private bool _showSliderLabels = true;

        public ConcaveHullLodViewModel(IRangeParameter lelelOfDetailsParam) : base(new IParameter[] { lelelOfDetailsParam })
        {
            DistanceSelectorViewModel lodVM = new DistanceSelectorViewModel(lelelOfDetailsParam) { ShowUnits = false };
            LodVM = lodVM;
            AddSubPage(LodVM);
        }

        public override string Error
        {
            get { return LodVM.Error; }
        }

        public DistanceSelectorViewModel LodVM { get; }

        public string ConvexHullTitle
        {
            get { return UI.Properties.Resources.XtConvexHullLodPage_ConvexHull; }
        }

        public string DetailedHullTitle
        {
            get { return UI.Properties.Resources.XtConvexHullLodPage_DetailedHull; }
        }

        public bool ShowSliderLabels
        {
            get { return _showSliderLabels; }
            set { SetProperty(ref _showSliderLabels, value); }
        }
    }
}
