using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels.Pages
{
    /// <summary>
    /// Near tool page, that drives search method and units
    /// </summary>
    public sealed class NearDistancePageViewModel : ParameterPageViewModel
    {
        /// <summary>
        /// Initializes a new instance of <see cref="NearDistancePageViewModel" /> class.
        /// </summary>
        public NearDistancePageViewModel(EnumValueParameter<NearMethodType> methodParameter,
            EnumValueParameter<Units> unitsParameter)
            : base(methodParameter, unitsParameter)
        {
            this._title = Resources.Tools.Impl.Common.PageTitleXYNearOnline;
            this.MethodTypeViewModel = new EnumValueControlViewModel<NearMethodType>(methodParameter);
            this.GeoUnitsViewModel = new DistanceControlViewModel(unitsParameter, null);
            Children.Add(MethodTypeViewModel);
            Children.Add(GeoUnitsViewModel);
        }

        /// <summary>
        /// The method type
        /// </summary>
        public EnumValueControlViewModel<NearMethodType> MethodTypeViewModel
        {
            get; private set;
        }

        /// <summary>
        /// The units
        /// </summary>
        public DistanceControlViewModel GeoUnitsViewModel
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
                if (MethodTypeViewModel != null)
                {
                    MethodTypeViewModel.Dispose();
                }

                if (GeoUnitsViewModel != null)
                {
                    GeoUnitsViewModel.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
