/*
 * Offers the choice of how polylines are split and checks the inputs that the chosen method needs.
 * The constructor wraps the length, count and tolerance range parameters in distance selectors and
 * the split layer in a data source selector, adds each as a sub page, and subscribes to the
 * parameters' change events. Each handler refreshes its selector and raises Complete again, so
 * bindings re-read it after an edit. Error and Complete both switch on Method, which reads and
 * writes the method parameter, and Dispose detaches the handlers.
 */
using System;
using System.Linq;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.UI.Tools.SplitPolylines
{
    public sealed class SplitPolylineMethodViewModel : ParameterPageViewModel
    {

        #region Constructors
        /// <summary>
        /// Only the method parameter goes to the base page, and the other four parameters are
        /// reached through the sub pages built here. The handlers are attached last, after every
        /// selector they touch exists, because each handler calls into its selector.
        /// </summary>
        public SplitPolylineMethodViewModel(IMapHolder mapSource,
                                             IRangeParameter lengthParameter,
                                             IRangeParameter countParameter,
                                             IDataSourceCollection2 splitLayerParameter,
                                             IRangeParameter splitLayerToleranceParameter,
                                             EnumValueParameter<SplitPolylineMethod> splitMethodParameter) : base(new IParameter[] { splitMethodParameter })
        {
            LengthParameter = lengthParameter;
            CountParameter = countParameter;
            SplitLayerParameter = splitLayerParameter;
            SplitLayerToleranceParameter = splitLayerToleranceParameter;
            SplitMethodParameter = splitMethodParameter;

            SegmentLengthVM = new DistanceSelectorViewModel(LengthParameter);
            AddSubPage(SegmentLengthVM);
            SegmentCountVM = new DistanceSelectorViewModel(CountParameter);
            AddSubPage(SegmentCountVM);
            SplitLayerToleranceVM = new DistanceSelectorViewModel(SplitLayerToleranceParameter);
            AddSubPage(SplitLayerToleranceVM);
            // The third argument is passed as null, and the statistics property is set so that
            // changes to the split layer are recorded under SplitDataPathChangedBy.
            SplitLayerViewModel = new DataSourceSelectorViewModelEx(SplitLayerParameter, mapSource, null)
            {
                ChangedByStatisticsProperty = StatisticsPropertyType.SplitDataPathChangedBy
            };
            AddSubPage(SplitLayerViewModel);

            LengthParameter.PropertyChanged += LengthParameter_PropertyChanged;
            CountParameter.PropertyChanged += CountParameter_PropertyChanged;
            SplitLayerParameter.PropertyChanged += SplitPolylineMethodPageViewModel_PropertyChanged;
            SplitLayerToleranceParameter.PropertyChanged += SplitLayerToleranceParameter_PropertyChanged;
        }
        #endregion

        #region Private Properties
        private IRangeParameter LengthParameter { get; }
        private IRangeParameter CountParameter { get; }
        private IDataSourceCollection2 SplitLayerParameter { get; }
        private IRangeParameter SplitLayerToleranceParameter { get; }
        public EnumValueParameter<SplitPolylineMethod> SplitMethodParameter { get; }
        #endregion

        #region Private Methods

        /// <summary>
        /// This handler compares against the literal "Value", while the length and count handlers
        /// use nameof, and both give the same string.
        /// </summary>
        private void SplitLayerToleranceParameter_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Value")
            {
                SplitLayerToleranceVM.OnPropertyChanged(nameof(DistanceSelectorViewModel.Value));
                OnPropertyChanged(nameof(Complete));
            }
        }

        /// <summary>
        /// Complete is raised here only when the split layer collection reports a property named
        /// "Method". Other changes from that collection are ignored.
        /// </summary>
        private void SplitPolylineMethodPageViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Method))
            {
                this.OnPropertyChanged(nameof(Complete));
            }
        }

        /// <summary>
        /// The selector is told to raise its own Value change, because it wraps this parameter and
        /// does not hear the parameter's event itself.
        /// </summary>
        private void CountParameter_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(IRangeParameter.Value))
            {
                SegmentCountVM.OnPropertyChanged(nameof(DistanceSelectorViewModel.Value));
                OnPropertyChanged(nameof(Complete));
            }
        }

        private void LengthParameter_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(IRangeParameter.Value))
            {
                SegmentLengthVM.OnPropertyChanged(nameof(DistanceSelectorViewModel.Value));
                OnPropertyChanged(nameof(Complete));
            }
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Only the selectors that belong to the current method supply text, so errors from inputs
        /// the user is not using stay hidden.
        /// </summary>
        public override string Error
        {
            get
            {
                switch (Method)
                {
                    case SplitPolylineMethod.INTO_SPECIFIED_SEGMENTS:
                        return SegmentLengthVM.Error;
                    case SplitPolylineMethod.INTO_EQUAL_SEGMENTS:
                        return SegmentCountVM.Error;
                    case SplitPolylineMethod.BY_ANOTHER_LAYER:
                        // Empty or null messages are dropped before joining. If both the layer and
                        // the tolerance report an error, the result is two lines; if one reports,
                        // only that message is returned; if neither reports, the result is an
                        // empty string.
                        return string.Join(Environment.NewLine, new[] { SplitLayerViewModel.Error, SplitLayerToleranceVM.Error }.Where(e => !string.IsNullOrEmpty(e)));
                    default:
                        return string.Empty;
                }
            }
        }

        public override bool Complete
        {
            get
            {
                switch (Method)
                {
                    case SplitPolylineMethod.INTO_SPECIFIED_SEGMENTS:
                        // The cast requires the parameter to be a ToolParameter2 at run time, and
                        // it throws InvalidCastException otherwise. A parameter with no value
                        // counts as not complete even when it has no error.
                        return !((ToolParameter2)LengthParameter).HasError && LengthParameter.Value != null;
                    case SplitPolylineMethod.INTO_EQUAL_SEGMENTS:
                        return !((ToolParameter2)CountParameter).HasError && CountParameter.Value != null;
                    case SplitPolylineMethod.BY_ANOTHER_LAYER:
                        // For this method, only the split layer's error flag decides the result,
                        // and the tolerance value is not tested here.
                        return !((ToolParameter2)SplitLayerParameter).HasError;
                    default:
                        return base.Complete;
                }
            }
        }

        /// <summary>
        /// The handlers are removed only once and only for an explicit dispose, but the base
        /// dispose runs in every case.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!IsDisposed)
            {
                if (disposing)
                {
                    LengthParameter.PropertyChanged -= LengthParameter_PropertyChanged;
                    CountParameter.PropertyChanged -= CountParameter_PropertyChanged;
                    SplitLayerParameter.PropertyChanged -= SplitPolylineMethodPageViewModel_PropertyChanged;
                    SplitLayerToleranceParameter.PropertyChanged -= SplitLayerToleranceParameter_PropertyChanged;
                }
            }
            base.Dispose(disposing);
        }

        public SplitPolylineMethod Method
        {
            // When there is no method parameter, or it has no value, this returns the enum member
            // whose value is zero.
            get { return SplitMethodParameter?.Value ?? default(SplitPolylineMethod); }
            set
            {
                // The setter does not check for null, so it needs a method parameter. Listeners
                // get Changing before the write and Changed after it.
                OnPropertyChanging(nameof(Method));

                SplitMethodParameter.Value = value;
                OnPropertyChanged(nameof(Method));
            }
        }

        /// <summary>
        /// Each flag returns false when its parameter is null, so a missing parameter shows as
        /// disabled instead of throwing.
        /// </summary>
        public bool SplitLayerParamEnabled => SplitLayerParameter?.Enabled ?? false;
        public bool LengthParamEnabled => LengthParameter?.Enabled ?? false;
        public bool CountParamEnabled => CountParameter?.Enabled ?? false;
        public bool SplitLayerToleranceParamEnabled => SplitLayerToleranceParameter?.Enabled ?? false;
        public DistanceSelectorViewModel SegmentLengthVM { get; }
        public DistanceSelectorViewModel SegmentCountVM { get; }
        public DataSourceSelectorViewModelEx SplitLayerViewModel { get; }
        public DistanceSelectorViewModel SplitLayerToleranceVM { get; }

        #endregion
    }
}
