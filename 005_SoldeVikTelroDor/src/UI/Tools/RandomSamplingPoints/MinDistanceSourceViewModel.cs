using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.Common;
using SoldeVik.TelroDor.UI.ViewModels;
using StatisticsPropertyType = SoldeVik.TelroDor.Tools.Statistics.StatisticsPropertyType;

namespace SoldeVik.TelroDor.UI.Tools.RandomSamplingPoints
{
    /// <summary>
    /// A view model for the "parameter page" which can be used for the left side pane in the "Create Random Points" or
    /// "Create Random Training Samples" tool.
    /// </summary>
    public sealed class MinDistanceSourceViewModel : ParameterPageViewModel
    {
        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        public MinDistanceSourceViewModel(
            EnumValueParameter<ToleranceSource> minDistanceSourceParameter,
            LinearUnitParameter minDistanceParameter,
            FieldSelector minDistanceFieldParameter,
            EnumValueParameter<Units> minDistanceFieldUnitsParameter
        ) : base(minDistanceSourceParameter,
                 minDistanceParameter,
                 minDistanceFieldParameter,
                 minDistanceFieldUnitsParameter)
        {
            MinDistanceSourceParameter = minDistanceSourceParameter;
            MinDistanceFieldUnitsParameter = minDistanceFieldUnitsParameter;
            MinDistanceParameter = minDistanceParameter;
            MinDistanceFieldParameter = minDistanceFieldParameter;

            MinDistanceSourceParameter.PropertyChanged += OnMinDistanceSourceParameterPropertyChanged;

            MinDistanceViewModel = new DistanceSelectorViewModel(MinDistanceParameter) { AllowEmpty = false };
            AddSubPage(MinDistanceViewModel);

            MinDistanceFieldViewModel = new FieldsSelectorViewModel(MinDistanceFieldParameter);
            MinDistanceFieldViewModel.ChangedByStatisticsProperty = StatisticsPropertyType.MinDistanceFieldChangedBy;
            AddSubPage(MinDistanceFieldViewModel);

            MinDistanceFieldUnitsViewModel = new DistanceSelectorViewModel(MinDistanceFieldUnitsParameter, null) { AllowEmpty = false };
            AddSubPage(MinDistanceFieldUnitsViewModel);
        }

        private void OnMinDistanceSourceParameterPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // recompute field UI item enabled states
            OnPropertyChanged("MinDistanceFieldUnitsChoice");
            // recompute overall page 2 completeness status
            OnPropertyChanged(nameof(MinDistanceSource));
        }

        public override event EventHandler<StatEventArgs> StatisticsPropertyChanged
        {
            add => MinDistanceFieldViewModel!.StatisticsPropertyChanged += value;
            remove => MinDistanceFieldViewModel!.StatisticsPropertyChanged -= value;
        }

        /// <summary>
        /// Gets a bool value indicating if it is complete.
        /// </summary>
        public override bool Complete
        {
            get
            {
                if (!base.Complete)
                {
                    return false;
                }

                //These only depend on what we select in the radiobutton
                ToleranceSource option = MinDistanceSource;

                return option switch
                {
                    // if we select "Constant" we don't select a field
                    ToleranceSource.CONSTANT => MinDistanceViewModel.Value != null,
                    // if we select "Field" we don't input a value
                    ToleranceSource.FIELD => MinDistanceFieldParameter.SelectedField != null,
                    _ => true
                };
            }
        }

        /// <summary>
        /// Gets the error message for invalid or missing configuration.
        /// </summary>
        public override string Error
            => MinDistanceSourceParameter!.Value != ToleranceSource.FIELD ? string.Empty : MinDistanceFieldViewModel!.Error;

        protected override void Dispose(bool disposing)
        {
            if (!IsDisposed && disposing)
            {
                if (MinDistanceViewModel is not null)
                {
                    MinDistanceViewModel.Dispose();
                }

                if (MinDistanceFieldViewModel is not null)
                {
                    MinDistanceFieldViewModel.Dispose();
                }

                if (MinDistanceFieldUnitsViewModel is not null)
                {
                    MinDistanceFieldUnitsViewModel.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        public FieldsSelectorViewModel MinDistanceFieldViewModel { get; }

        public DistanceSelectorViewModel MinDistanceViewModel { get; }

        public DistanceSelectorViewModel MinDistanceFieldUnitsViewModel { get; }

        public EnumValueParameter<ToleranceSource> MinDistanceSourceParameter { get; }

        public EnumValueParameter<Units> MinDistanceFieldUnitsParameter { get; }

        public LinearUnitParameter MinDistanceParameter { get; }

        public FieldSelector MinDistanceFieldParameter { get; }

        public bool IsFieldOptionVisible
        {
            get
            {
                return MinDistanceSourceParameter!.Values.Contains(ToleranceSource.FIELD);
            }
        }

        /// <summary>
        /// Step 2, Form field "Distance to features method"
        /// </summary>
        public ToleranceSource MinDistanceSource
        {
            get => MinDistanceSourceParameter.Value;
            set
            {
                OnPropertyChanging();
                MinDistanceSourceParameter!.Value = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Step 2, Form field "Distance unit if you choose field as option".
        /// </summary>
        public IEnumerable<EnumUIItem<Units>> Units
        {
            get
            {
                return EnumUIItem<Units>.Wrap(x => x <= SoldeVik.TelroDor.Units.Points);
            }
        }

        /// <summary>
        /// Step 2, Form field "Distance unit if you choose field as option".
        /// </summary>
        public Units Unit
        {
            get => MinDistanceFieldUnitsParameter.Value;
            set
            {
                OnPropertyChanging();
                MinDistanceFieldUnitsParameter.Value = value;
                OnPropertyChanged();
            }
        }
    }
}
