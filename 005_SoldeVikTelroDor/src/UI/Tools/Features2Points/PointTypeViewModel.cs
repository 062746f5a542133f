/*
 * A parameter page for choosing a point category, with sub-pages for interval length, interval
 * count and point direction, each built around a parameter passed in. Only the point-type
 * parameter goes to the base page; the other three are reached through the sub-pages. Error and
 * Complete look only at the parameter that matches the selected category. Value changes on the
 * length and count parameters are forwarded as Error notifications to the sub-pages, and Dispose
 * detaches those handlers.
 */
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

            IntervalLengthControlViewModel = new DistanceSelectorViewModel(intervalLengthParameter);
            AddSubPage(IntervalLengthControlViewModel);
            // The handler refreshes the selector's validation text when the value changes; Dispose
            // must remove it again.
            IntervalLengthParameter.PropertyChanged += IntervalLengthParameter_PropertyChanged;

            IntervalCountControlViewModel = new DistanceSelectorViewModel(intervalCountParameter);
            AddSubPage(IntervalCountControlViewModel);
            IntervalCountParameter.PropertyChanged += IntervalCountParameter_PropertyChanged;

            PointDirectionViewModel =
                new EnumSelectorViewModel<PointDirection>(PointDirectionParameter);
            AddSubPage(PointDirectionViewModel);
        }

        private IRangeParameter IntervalLengthParameter { get; }

        private IRangeParameter IntervalCountParameter { get; }

        private EnumValueParameter<PointCategory> PointTypeParameter { get; }

        private EnumValueParameter<PointDirection> PointDirectionParameter { get; }
        public EnumSelectorViewModel<PointDirection> PointDirectionViewModel { get; }

        public DistanceSelectorViewModel IntervalLengthControlViewModel { get; }
        public DistanceSelectorViewModel IntervalCountControlViewModel { get; }

        public PointCategory PointType {
            // If the parameter is null, this yields the enum's default value instead of throwing.
            get => PointTypeParameter?.Value ?? default;
            set {
                // The write sits between the changing and changed notifications so bound views see
                // both sides of the change.
                OnPropertyChanging(nameof(PointType));
                PointTypeParameter.Value = value;
                OnPropertyChanged(nameof(PointType));
            }
        }

        public override string Error {
            get {
                // Only the selected category's sub-page reports an error, so with
                // EQUIDISTANT_NUMBER an invalid length stays hidden.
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
                    return !((ToolParameter2)IntervalLengthParameter).HasError && IntervalLengthParameter.Value.HasValue;

                if (PointType == PointCategory.EQUIDISTANT_NUMBER)
                    return !((ToolParameter2)IntervalCountParameter).HasError && IntervalCountParameter.Value.HasValue;

                // Categories other than the two interval kinds fall back to the base page's
                // completeness, which covers the point-type parameter.
                return base.Complete;
            }
        }

        private void IntervalCountParameter_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            if (e.PropertyName == nameof(IntervalCountParameter.Value))
                IntervalCountControlViewModel.OnPropertyChanged(nameof(IntervalCountControlViewModel.Error));
        }

        private void IntervalLengthParameter_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            if (e.PropertyName == nameof(IntervalLengthParameter.Value)) {
                IntervalLengthControlViewModel.OnPropertyChanged(nameof(IntervalLengthControlViewModel.Error));
                // nameof yields "Error", so the direction selector is also told to re-read its
                // Error after a length change.
                PointDirectionViewModel.OnPropertyChanged(nameof(IntervalLengthControlViewModel.Error));
            }
        }

        protected override void Dispose(bool disposing) {
            // The handlers are removed only on the first explicit dispose, so the parameters no
            // longer hold references to this page.
            if (!IsDisposed && disposing) {
                IntervalLengthParameter.PropertyChanged -= IntervalLengthParameter_PropertyChanged;
                IntervalCountParameter.PropertyChanged -= IntervalCountParameter_PropertyChanged;
            }

            base.Dispose(disposing);
        }
    }
}
