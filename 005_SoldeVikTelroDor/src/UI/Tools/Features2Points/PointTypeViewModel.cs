using System.ComponentModel;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.UI.Tools.Features2Points {
    public sealed class PointTypeViewModel : ParameterPageViewModel {
        public PointTypeViewModel(
            IRangeParameter intervalLengthParameter,
            IRangeParameter intervalCountParameter,
            EnumValueParameter<PointCategory> pointTypeParameter,
            EnumValueParameter<PointDirection> pointDirectionParameter) : base(new IParameter[] { pointTypeParameter }) {
            IntervalLengthParameter = intervalLengthParameter;
            IntervalCountParameter = intervalCountParameter;
            PointTypeParameter = pointTypeParameter;
            PointDirectionParameter = pointDirectionParameter;

            IntervalLengthControlViewModel = intervalLengthParameter.DistanceSelectorViewModel;
            AddChildViewModel(IntervalLengthControlViewModel);
            IntervalLengthParameter.PropertyChanged += IntervalLengthParameter_PropertyChanged;

            IntervalCountControlViewModel = intervalCountParameter.DistanceSelectorViewModel;
            AddChildViewModel(IntervalCountControlViewModel);
            IntervalCountParameter.PropertyChanged += IntervalCountParameter_PropertyChanged;

            PointDirectionViewModel =
                new EnumSelectorViewModel<PointDirection>(PointDirectionParameter) {
                    Values = [
                        PointDirection.OFFSET_LEFT, PointDirection.OFFSET_RIGHT, PointDirection.PERPENDICULAR
                    ]
                };
            AddChildViewModel(PointDirectionViewModel);
        }

        private IRangeParameter IntervalLengthParameter { get; }

        private IRangeParameter IntervalCountParameter { get; }

        private EnumValueParameter<PointCategory> PointTypeParameter { get; }

        private EnumValueParameter<PointDirection> PointDirectionParameter { get; }
        public EnumSelectorViewModel<PointDirection> PointDirectionViewModel { get; }

        public DistanceSelectorViewModel IntervalLengthControlViewModel { get; }
        public DistanceSelectorViewModel IntervalCountControlViewModel { get; }

        public PointCategory PointType {
            get => PointTypeParameter?.Value ?? default;
            set {
                NotifyChanging(nameof(PointType));
                PointTypeParameter.Value = value;
                Notify(nameof(PointType));
            }
        }

        public override string Error {
            get {
                if (PointType == PointCategory.EQUIDISTANT_INTERVAL)
                    return IntervalLengthControlViewModel.Error;
                if (PointType == PointCategory.EQUIDISTANT_NUMBER)
                    return IntervalCountControlViewModel.Error;
                return string.Empty;
            }
        }

        public override bool Complete {
            get {
                if (PointType == PointCategory.EQUIDISTANT_INTERVAL)
                    return !IntervalLengthParameter.HasError && IntervalLengthParameter.Value.HasValue;

                if (PointType == PointCategory.EQUIDISTANT_NUMBER)
                    return !IntervalCountParameter.HasError && IntervalCountParameter.Value.HasValue;

                return base.Complete;
            }
        }

        private void IntervalCountParameter_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            if (e.PropertyName == nameof(IntervalCountParameter.Value))
                IntervalCountControlViewModel.Notify(nameof(IntervalCountControlViewModel.Error));
        }

        private void IntervalLengthParameter_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            if (e.PropertyName == nameof(IntervalLengthParameter.Value)) {
                IntervalLengthControlViewModel.Notify(nameof(IntervalLengthControlViewModel.Error));
                PointDirectionViewModel.Notify(nameof(IntervalLengthControlViewModel.Error));
            }
        }

        protected override void Dispose(bool disposing) {
            if (!IsDisposed && disposing) {
                IntervalLengthParameter.PropertyChanged -= IntervalLengthParameter_PropertyChanged;
                IntervalCountParameter.PropertyChanged -= IntervalCountParameter_PropertyChanged;
            }

            base.Dispose(disposing);
        }
    }
}
