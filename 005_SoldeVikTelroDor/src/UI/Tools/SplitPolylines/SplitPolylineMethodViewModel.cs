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
            AddChildViewModel(SegmentLengthVM);
            SegmentCountVM = new DistanceSelectorViewModel(CountParameter);
            AddChildViewModel(SegmentCountVM);
            SplitLayerToleranceVM = new DistanceSelectorViewModel(SplitLayerToleranceParameter);
            AddChildViewModel(SplitLayerToleranceVM);
            SplitLayerViewModel = new DataSourceSelectorViewModelEx(SplitLayerParameter, mapSource, null)
            {
                StatisticsProperty = StatisticsPropertyType.SplitDataPathChangedBy
            };
            AddChildViewModel(SplitLayerViewModel);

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

        private void SplitLayerToleranceParameter_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Value")
            {
                SplitLayerToleranceVM.RaisePropertyChanged(nameof(SpatialReferenceSelector.WKText));
                RaisePropertyChanged(nameof(Complete));
            }
        }

        private void SplitPolylineMethodPageViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Method))
            {
                this.RaisePropertyChanged(nameof(Complete));
            }
        }

        private void CountParameter_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(IRangeParameter.Value))
            {
                SegmentCountVM.RaisePropertyChanged(nameof(DistanceSelectorViewModel.SelectedType));
                RaisePropertyChanged(nameof(Complete));
            }
        }

        private void LengthParameter_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(IRangeParameter.Value))
            {
                SegmentLengthVM.RaisePropertyChanged(nameof(DistanceSelectorViewModel.SelectedType));
                RaisePropertyChanged(nameof(Complete));
            }
        }
        #endregion

        #region Public Properties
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
                        return LengthParameter.IsValid && LengthParameter.Value != null;
                    case SplitPolylineMethod.INTO_EQUAL_SEGMENTS:
                        return CountParameter.IsValid && CountParameter.Value != null;
                    case SplitPolylineMethod.BY_ANOTHER_LAYER:
                        return SplitLayerParameter.IsValid;
                    default:
                        return base.Complete;
                }
            }
        }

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
            get { return SplitMethodParameter?.Value ?? default(SplitPolylineMethod); }
            set
            {
                RaisePropertyChanging(nameof(Method));

                SplitMethodParameter.Value = value;
                RaisePropertyChanged(nameof(Method));
            }
        }

        public bool SplitLayerParamEnabled => SplitLayerParameter?.Enable ?? false;
        public bool LengthParamEnabled => LengthParameter?.Enable ?? false;
        public bool CountParamEnabled => CountParameter?.Enable ?? false;
        public bool SplitLayerToleranceParamEnabled => SplitLayerToleranceParameter?.Enable ?? false;
        public DistanceSelectorViewModel SegmentLengthVM { get; }
        public DistanceSelectorViewModel SegmentCountVM { get; }
        public DataSourceSelectorViewModelEx SplitLayerViewModel { get; }
        public DistanceSelectorViewModel SplitLayerToleranceVM { get; }

        #endregion
    }
}
