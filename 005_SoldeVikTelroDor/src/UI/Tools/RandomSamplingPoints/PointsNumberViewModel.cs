/*
 * Edits how many random points are generated, through four parameters that are also handed to the
 * base page: a number type, a number source, a numeric value and a field selector. Change
 * notifications from the type and source parameters are re-raised as Error, Complete and
 * option-visibility changes so that bound views refresh. A field selector view model wraps the
 * field parameter, is added as a sub page, and receives statistics subscriptions. It supplies
 * Error when the source is FIELD and is disposed with this page. Setting NumberValue starts an
 * asynchronous validation whose messages are stored under NumberValue.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Tools.RandomSamplingPoints;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.Common.Commands;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.UI.Tools.RandomSamplingPoints
{
    internal sealed class PointsNumberViewModel : ParameterPageViewModel
    {
        public PointsNumberViewModel(EnumValueParameter<RandomPointsNumberType> numberTypeParameter, EnumValueParameter<RandomPointsNumberSource> numberSourceParameter, DoubleValueParameter numberParameter, FieldSelector numberFieldParameter)
            : base(numberTypeParameter, numberSourceParameter, numberParameter, numberFieldParameter)
        {
            //Setup the parameters.
            NumberSourceParameter = numberSourceParameter;
            // Every property change on the source parameter refreshes Error and Complete, with no
            // filtering by property name, because both getters depend on NumberSource.
            NumberSourceParameter.PropertyChanged += OnNumberSourceParameterPropertyChanged;
            NumberTypeParameter = numberTypeParameter;

            var numberFieldViewModel = new FieldsSelectorViewModel(numberFieldParameter);
            // Statistics events raised by the field selector are tagged with this property type.
            numberFieldViewModel.ChangedByStatisticsProperty = StatisticsPropertyType.NumberFieldChangedBy;
            NumberFieldViewModel = numberFieldViewModel;

            NumberFieldParameter = numberFieldParameter;
            NumberParameter = numberParameter;

            //Setup the number type watcher.
            NumberTypeParameter.PropertyChanged += OnNumberTypeParameterPropertyChanged;

            AddSubPage(NumberFieldViewModel);
        }

        private void OnNumberSourceParameterPropertyChanged(object sender, PropertyChangedEventArgs e) {
            //These have to be refreshed when the number source changes.
            OnPropertyChanged("Error");
            OnPropertyChanged("Complete");
        }

        private void OnNumberTypeParameterPropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            // A change to the set of allowed values only affects which options are shown, so the
            // method returns before the Value check.
            if (e.PropertyName == EnumValueParameter<RandomPointsNumberType>.ExpressionPropertyNames.Values)
            {
                OnPropertyChanged("IsFieldOptionVisible", "IsTotalOptionVisible", "IsPercentageOptionVisible");
                return;
            }

            //If the number type has been updated, let the validation errors get updated.
            if (e.PropertyName == EnumValueParameter<RandomPointsNumberType>.ExpressionPropertyNames.Value)
                OnPropertyChanged("Error");
        }

        /// <summary>
        /// Handlers are attached directly to the field selector view model, so subscribers receive
        /// its events and this page raises none of its own.
        /// </summary>
        public override event EventHandler<StatEventArgs>? StatisticsPropertyChanged
        {
            add => NumberFieldViewModel.StatisticsPropertyChanged += value;
            remove => NumberFieldViewModel.StatisticsPropertyChanged -= value;
        }

        public override string Error
        {
            get
            {
                // When the source is not FIELD, Error is empty even if the number value is
                // invalid, because those messages are stored through SetMessages instead.
                if (NumberSource == RandomPointsNumberSource.FIELD)
                    return NumberFieldViewModel.Error;

                return string.Empty;
            }
        }

        public override bool Complete
        {
            get
            {
                if (!base.Complete)
                    return false;

                // Examples: TOTAL with a null value is incomplete; MAX_PER_FEATURE with the FIELD
                // source is complete once a field is selected, whatever NumberValue holds. Types
                // and sources not listed count as complete.
                switch (NumberType)
                {
                    case RandomPointsNumberType.TOTAL: return NumberValue.HasValue;
                    case RandomPointsNumberType.PERCENTAGE: return NumberValue.HasValue;
                    case RandomPointsNumberType.MAX_PER_FEATURE: return NumberSource switch
                    {
                        RandomPointsNumberSource.CONSTANT => NumberValue.HasValue,
                        RandomPointsNumberSource.FIELD => NumberFieldParameter.SelectedField != null,
                        _ => true
                    };
                    default: return true;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The IsDisposed check keeps a repeated Dispose call from disposing the child view
            // model twice.
            if (!IsDisposed && disposing)
                NumberFieldViewModel?.Dispose();

            base.Dispose(disposing);
        }

        public FieldsSelectorViewModel NumberFieldViewModel { get; }

        public EnumValueParameter<RandomPointsNumberSource> NumberSourceParameter { get; }

        public RandomPointsNumberSource NumberSource
        {
            get => NumberSourceParameter.Value;
            set
            {
                // The setter does not compare the old and new values, so both notifications fire
                // on every assignment.
                OnPropertyChanging();
                NumberSourceParameter.Value = value;
                OnPropertyChanged(nameof(NumberSource));
            }
        }

        public bool IsFieldOptionVisible => NumberSourceParameter.Values.Contains(RandomPointsNumberSource.FIELD);

        public EnumValueParameter<RandomPointsNumberType> NumberTypeParameter { get; }

        public bool IsTotalOptionVisible => NumberTypeParameter.Values.Contains(RandomPointsNumberType.TOTAL);

        public bool IsPercentageOptionVisible => NumberTypeParameter.Values.Contains(RandomPointsNumberType.PERCENTAGE);

        public bool IsMaxPerFeatureOptionVisible => NumberTypeParameter.Values.Contains(RandomPointsNumberType.MAX_PER_FEATURE);

        public RandomPointsNumberType NumberType
        {
            get => NumberTypeParameter.Value;
            set
            {
                OnPropertyChanging();
                NumberTypeParameter.Value = value;
                OnPropertyChanged(nameof(NumberType));
            }
        }

        public DoubleValueParameter NumberParameter { get; }

        public double? NumberValue
        {
            get => NumberParameter.Value;
            set
            {
                OnPropertyChanging();
                NumberParameter.Value = value;
                OnPropertyChanged(nameof(NumberValue));

                // The returned task is not awaited, so the setter returns before validation
                // finishes and the messages are set later.
                ValidateNumberValue();
            }
        }

        public FieldSelector NumberFieldParameter { get; }

        private async Task ValidateNumberValue()
        {
            IMessageLog error = await NumberParameter.ValidateParameter();
            SetMessages(nameof(NumberValue), error);
        }
    }

    /// <summary>
    /// This empty subclass only binds ToolItem to RandomSamplingPointsTool.
    /// </summary>
    public class RandomSamplingPointsItem : ToolItem<RandomSamplingPointsTool>
    {
    }
}
