/*
 * Builds the geometry options page of a duplicate-finding tool from four parameters: whether Z
 * values are compared, whether M values are compared, an XY tolerance and a Z tolerance. Each
 * parameter is wrapped in a child control view model, which is registered with the base page and
 * exposed through a read-only property for binding. The page's error text is assembled only from
 * the children whose parameters are currently enabled. Disposal cleans up the four children before
 * handing over to the base class.
 */
using System.Text;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Validation;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels.Pages
{
    public sealed class FindDuplicatesGeometryOptionsPageViewModel : ParameterPageViewModel
    {
        /// <summary>
        /// The parameter objects go to the base constructor, and are also kept here so the Error
        /// getter can check whether each one is enabled before reading its control's error.
        /// </summary>
        private readonly EnumValueParameter<ZMComparison> _zCompareParameter;
        private readonly EnumValueParameter<ZMComparison> _mCompareParameter;
        private readonly LengthValueParameter _xyToleranceParameter;
        private readonly DoubleValueParameter _zToleranceParameter;
        private readonly EnumAsBooleanControlViewModel<ZMComparison> _zCompareValueViewModel;
        private readonly EnumAsBooleanControlViewModel<ZMComparison> _mCompareValueViewModel;
        private readonly DistanceControlViewModel _distanceControlXYTolerance;
        private readonly DistanceControlViewModel _distanceControlZTolerance;

        public FindDuplicatesGeometryOptionsPageViewModel(EnumValueParameter<ZMComparison> zCompareParameter,
                                        EnumValueParameter<ZMComparison> mCompareParameter,
                                        LengthValueParameter xyToleranceParameter,
                                        DoubleValueParameter zToleranceParameter)
            : base(new IToolParameter[] { zCompareParameter, mCompareParameter, xyToleranceParameter, zToleranceParameter })
        {
            _zCompareParameter = zCompareParameter;
            _title = OptionsPageNames.GeometryOptions;

            _mCompareParameter = mCompareParameter;
            _xyToleranceParameter = xyToleranceParameter;
            _zToleranceParameter = zToleranceParameter;
            // Each comparison setting is shown as a two-state control over the pair COMPARE and
            // DO_NOT_COMPARE, rather than as a free enum choice.
            _zCompareValueViewModel = new EnumAsBooleanControlViewModel<ZMComparison>(_zCompareParameter, ZMComparison.COMPARE, ZMComparison.DO_NOT_COMPARE);
            _mCompareValueViewModel = new EnumAsBooleanControlViewModel<ZMComparison>(_mCompareParameter, ZMComparison.COMPARE, ZMComparison.DO_NOT_COMPARE);
            _distanceControlXYTolerance = new DistanceControlViewModel(_xyToleranceParameter);
            _distanceControlZTolerance = new DistanceControlViewModel(_zToleranceParameter);

            // Registration happens only after all four children are built, in the same order that
            // the Error getter later reads them.
            RegisterChildViewModel(_zCompareValueViewModel);
            RegisterChildViewModel(_mCompareValueViewModel);
            RegisterChildViewModel(_distanceControlXYTolerance);
            RegisterChildViewModel(_distanceControlZTolerance);
        }

        public EnumAsBooleanControlViewModel<ZMComparison> ZCompareViewModel => _zCompareValueViewModel;

        public EnumAsBooleanControlViewModel<ZMComparison> MCompareViewModel => _mCompareValueViewModel;

        public DistanceControlViewModel XYToleranceViewModel => _distanceControlXYTolerance;

        public DistanceControlViewModel ZToleranceViewModel => _distanceControlZTolerance;

        /// <summary>
        /// Joins the non-blank errors of enabled parameters' controls in a fixed order (Z compare,
        /// M compare, XY tolerance, Z tolerance), with no separator between them. For example, if
        /// only the XY tolerance is enabled and invalid, just its message is returned. A disabled
        /// parameter's control is skipped even when it reports an error.
        /// </summary>
        public override string Error
        {
            get
            {
                var sb = new StringBuilder();
                if (_zCompareParameter.IsEnabled())
                {
                    if (!string.IsNullOrWhiteSpace(_zCompareValueViewModel.Error))
                        sb.Append(_zCompareValueViewModel.Error);
                }
                if (_mCompareParameter.IsEnabled())
                {
                    if (!string.IsNullOrWhiteSpace(_mCompareValueViewModel.Error))
                        sb.Append(_mCompareValueViewModel.Error);
                }
                if (_xyToleranceParameter.IsEnabled())
                {
                    if (!string.IsNullOrWhiteSpace(_distanceControlXYTolerance.Error))
                        sb.Append(_distanceControlXYTolerance.Error);
                }
                if (_zToleranceParameter.IsEnabled())
                {
                    if (!string.IsNullOrWhiteSpace(_distanceControlZTolerance.Error))
                        sb.Append(_distanceControlZTolerance.Error);
                }
                // The base page's own error text applies only when every enabled child is free of
                // errors.
                if (sb.Length > 0)
                    return sb.ToString();

                return base.Error;
            }
        }

        /// <summary>
        /// Child cleanup runs once and only on explicit disposal, guarded by IsDisposed. The base
        /// Dispose is reached on every call, including calls with disposing false.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!IsDisposed && disposing)
            {
                if (_zCompareValueViewModel != null)
                    DisposeHelper.CleanUp(_zCompareValueViewModel);

                if (_mCompareValueViewModel != null)
                    DisposeHelper.CleanUp(_mCompareValueViewModel);

                if (_distanceControlXYTolerance != null)
                    DisposeHelper.CleanUp(_distanceControlXYTolerance);

                if (_distanceControlZTolerance != null)
                    DisposeHelper.CleanUp(_distanceControlZTolerance);
            }

            base.Dispose(disposing);
        }
    }
}
