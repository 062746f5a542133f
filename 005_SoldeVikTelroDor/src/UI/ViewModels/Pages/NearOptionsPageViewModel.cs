using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Parameters;

namespace SoldeVik.TelroDor.UI.ViewModels.Pages
{
    /// <summary>
    /// Near tool page, that drives number of nearest features and search radius values
    /// </summary>
    public sealed class NearOptionsPageViewModel : ParameterPageViewModel
    {
        public NearOptionsPageViewModel(IToolParameter nearFeaturesCountParameter,
            LengthValueParameter searchRadiusParameter)
            : base(nearFeaturesCountParameter, searchRadiusParameter)
        {
            this._title = Resources.Tools.Impl.Common.PageTitleXYNearRules;

            this.NearestFeaturesCountViewModel = new DistanceControlViewModel(nearFeaturesCountParameter, null)
            {
                ShowUnits = false
            };

            this.SearchRadiusViewModel = new DistanceControlViewModel(searchRadiusParameter, null);

            Children.Add(NearestFeaturesCountViewModel);
            Children.Add(SearchRadiusViewModel);
        }

        /// <summary>
        /// The maximum number of near features to generate
        /// </summary>
        public DistanceControlViewModel NearestFeaturesCountViewModel
        {
            get; private set;
        }

        /// <summary>
        /// The maximum distance used to look for near features
        /// </summary>
        public DistanceControlViewModel SearchRadiusViewModel
        {
            get; private set;
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!IsDisposed && disposing)
            {

                if (NearestFeaturesCountViewModel != null)
                {
                    NearestFeaturesCountViewModel.Dispose();
                }

                if (SearchRadiusViewModel != null)
                {
                    SearchRadiusViewModel.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
