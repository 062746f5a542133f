/*
 * Builds the KML export page that chooses how features get time: no time, time from the layer, one
 * time field, or a start and end field pair. Three field selector view models become sub-pages.
 * The single-field selector and the start selector both edit the start field parameter, so the
 * one-field and two-field modes share one start value. Error and Complete switch on the current
 * time type. Any change to the time type parameter raises property notifications so bound views
 * re-read their state.
 */
using System;
using System.Linq;
using ArcGIS.Desktop.Framework.Controls;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Properties;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.Common;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.UI.Tools.ExportDataToKml
{
    public sealed class TimeViewModel : ParameterPageViewModel
    {
        #region Constructors

        public TimeViewModel(
          EnumValueParameter<KmlTimeType> timeTypeParameter,
          FieldSelector startFieldParameter,
          FieldSelector endFieldParameter)
          : base(timeTypeParameter, startFieldParameter, endFieldParameter)
        {
            this.TimeTypeParameter = timeTypeParameter;
            this.StartFieldParameter = startFieldParameter;
            this.EndFieldParameter = endFieldParameter;

            // This selector and the next both wrap startFieldParameter with the same label and
            // statistics property. The one-field mode takes its error from this selector, and the
            // two-field mode takes it from the start selector below.
            var fieldSelector1 = new FieldsSelectorViewModel(startFieldParameter);
            fieldSelector1.Label = Resources.StartTimeFieldLabel;
            fieldSelector1.ChangedByStatisticsProperty = StatisticsPropertyType.StartTimeFieldChangedBy;
            this.FieldSelectorViewModel = fieldSelector1;
            this.AddSubPage(this.FieldSelectorViewModel);

            var fieldSelector = new FieldsSelectorViewModel(startFieldParameter);
            fieldSelector.Label = Resources.StartTimeFieldLabel;
            fieldSelector.ChangedByStatisticsProperty = StatisticsPropertyType.StartTimeFieldChangedBy;
            this.StartFieldSelectorViewModel = fieldSelector;
            this.AddSubPage(this.StartFieldSelectorViewModel);

            var fieldSelector2 = new FieldsSelectorViewModel(endFieldParameter);
            fieldSelector2.Label = Resources.EndTimeFieldLabel;
            fieldSelector2.ChangedByStatisticsProperty = StatisticsPropertyType.EndTimeFieldChangedBy;
            this.EndFieldSelectorViewModel = fieldSelector2;
            this.AddSubPage(this.EndFieldSelectorViewModel);

            // The handler is subscribed here and removed in Dispose, so the parameter stops
            // notifying this page once it is disposed.
            this.TimeTypeParameter.PropertyChanged += this.OnTimeTypeParameterPropertyChanged;
        }

        private void OnTimeTypeParameterPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // An empty property name signals that all properties changed, so Error, Complete and
            // Time are re-read. The two availability flags are then raised by name as well.
            this.OnPropertyChanged("");
            this.OnPropertyChanged(nameof(IsFieldOptionAvailable));
            this.OnPropertyChanged(nameof(IsLayerOptionAvailable));
        }

        #endregion Constructors

        #region Properties

        public FieldsSelectorViewModel FieldSelectorViewModel { get; }
        public FieldsSelectorViewModel StartFieldSelectorViewModel { get; }
        public FieldsSelectorViewModel EndFieldSelectorViewModel { get; }

        #endregion

        #region Public Overrides

        protected override void Dispose(bool disposing)
        {
            // Unsubscribing happens only once and only on explicit disposal, while the base call
            // runs in every case.
            if (!this.IsDisposed && disposing)
            {
                this.TimeTypeParameter.PropertyChanged -= this.OnTimeTypeParameterPropertyChanged;
            }

            base.Dispose(disposing);
        }

        public override string Error
        {
            get
            {
                KmlTimeType time = this.TimeTypeParameter.Value;
                // These modes need no field, so they never report a field error.
                if (time == KmlTimeType.NO_TIME || time == KmlTimeType.TIME_BY_LAYER)
                {
                    return string.Empty;
                }

                if (time == KmlTimeType.ONE_TIME_FIELD)
                {
                    return this.FieldSelectorViewModel.Error;
                }

                if (time == KmlTimeType.TWO_TIME_FIELDS)
                {
                    // Start and end errors are joined by a line break only when both exist. A
                    // missing start and a missing end give two lines, and a single problem gives
                    // one line.
                    var error = new System.Text.StringBuilder();
                    string startFieldError = this.StartFieldSelectorViewModel.Error;
                    if (!string.IsNullOrEmpty(startFieldError))
                    {
                        error.Append(startFieldError);
                    }

                    string endFieldError = this.EndFieldSelectorViewModel.Error;
                    if (!string.IsNullOrEmpty(endFieldError))
                    {
                        if (error.Length > 0)
                        {
                            error.AppendLine();
                        }

                        error.Append(endFieldError);
                    }

                    return error.ToString();
                }

                // Any other time type value yields no error.
                return string.Empty;
            }
        }

        public override bool Complete
        {
            get
            {
                var time = this.TimeTypeParameter.Value;
                switch (time)
                {
                    case KmlTimeType.NO_TIME:
                    case KmlTimeType.TIME_BY_LAYER:
                        return true;
                    case KmlTimeType.ONE_TIME_FIELD:
                        // Besides an empty Error, which comes from FieldSelectorViewModel in this
                        // mode, the shared start field must not be empty.
                        return string.IsNullOrEmpty(this.Error) && !this.StartFieldParameter.IsEmpty2;
                }

                if (time == KmlTimeType.TWO_TIME_FIELDS)
                {
                    return string.IsNullOrEmpty(this.Error) && !this.StartFieldParameter.IsEmpty2 && !this.EndFieldParameter.IsEmpty2;
                }

                // Values outside the four handled types fall back to the base page's completeness.
                return base.Complete;
            }
        }

        #endregion Public Overrides

        #region Public Properties

        public EnumValueParameter<KmlTimeType> TimeTypeParameter { get; }
        public FieldSelector StartFieldParameter { get; }
        public FieldSelector EndFieldParameter { get; }

        /// <summary>
        /// True when the parameter's allowed values include the one-field mode. It is re-raised
        /// whenever the time type parameter changes.
        /// </summary>
        public bool IsFieldOptionAvailable
            => this.TimeTypeParameter.Values.Contains(KmlTimeType.ONE_TIME_FIELD);

        public bool IsLayerOptionAvailable
            => this.TimeTypeParameter.Values.Contains(KmlTimeType.TIME_BY_LAYER);

        public KmlTimeType Time
        {
            get => this.TimeTypeParameter.Value;
            set
            {
                // Assigning the current value again is ignored, so no notifications fire and the
                // filters are kept.
                if (this.TimeTypeParameter.Value == value)
                {
                    return;
                }

                this.OnPropertyChanging(nameof(Time));
                this.TimeTypeParameter.Value = value;
                this.OnPropertyChanged(nameof(Time));
                // After a mode change, each field selector's text filter is cleared so every list
                // starts unfiltered.
                this.FieldSelectorViewModel.FilterVM.TextFilter = "";
                this.StartFieldSelectorViewModel.FilterVM.TextFilter = "";
                this.EndFieldSelectorViewModel.FilterVM.TextFilter = "";
            }
        }

        #endregion Public Properties
    }
}
