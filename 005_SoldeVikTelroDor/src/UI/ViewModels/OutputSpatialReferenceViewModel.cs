/*
 * Page view model for choosing where the output coordinate system comes from. It pairs a read-only
 * display, backed by a private parameter built in the constructor, with a selector bound to the
 * output parameter. The option value decides which child supplies Complete and Error. While the
 * option is not OTHER, a change to the output parameter's ValueAsText copies its spatial reference
 * into the read-only display. The PropertyChanged subscription made in the constructor is removed
 * in Dispose.
 */
using System.ComponentModel;
using SoldeVik.TelroDor.Utilities;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Objects.Geometry;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public sealed class OutputSpatialReferenceViewModel : ParameterPageViewModel
    {
        /// <summary>
        /// Exists only to back the read-only view and is not among the parameters passed to the
        /// base page.
        /// </summary>
        private readonly SpatialReferenceParameter _inputSR;
        public OutputSpatialReferenceViewModel(EnumValueParameter<OutputCSSource> outputCSOptionParameter,
            SpatialReferenceParameter outputCSParameter,
            IMapHolder mapSource)
            : base(new IParameter[] { outputCSOptionParameter })
        {
            OutputCSOptionParameter = outputCSOptionParameter;

            OutputCSParameter = outputCSParameter;

            string defaultWKID = OutputCSParameter.ValueAsText;

            // Seeded with the output parameter's current text, then its SpatialReference is
            // cleared. The read-only view therefore starts without a spatial reference until the
            // handler below assigns one.
            _inputSR = new SpatialReferenceParameter(defaultWKID, Strings.ParmInputNameText,
                ParameterType.Required, ParameterDirection.Input);
            _inputSR.SpatialReference = null;

            OutputCSReadOnlyControlVM = new SpatialReferenceReadOnlyViewModel(_inputSR);
            BindChildViewModel(OutputCSReadOnlyControlVM);

            OutputCSControlVM = new SpatialReferenceSelectorViewModel(OutputCSParameter, mapSource)
                                    {
                                        StatisticsChanged = StatisticsPropertyType.OutputSpatialReferenceChangedBy,
                                        RestrictToAZGCS = false
                                    };
            BindChildViewModel(OutputCSControlVM);

            // Dispose detaches this handler; without that, the output parameter would keep this
            // page alive.
            OutputCSParameter.PropertyChanged += OutputCSParameter_PropertyChanged;
        }

        private void OutputCSParameter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A null event or an empty property name is treated as a change to every property and
            // handled. Other named properties are ignored.
            string propertyName = e?.PropertyName;
            if (!string.IsNullOrEmpty(propertyName) && propertyName != PropertyNames2.Parameter.ValueAsText) return;
            // With OTHER the selector is the active control, so the read-only copy is left as it
            // is.
            if (OutputCSOptionValue == OutputCSSource.OTHER) return;
            OutputCSReadOnlyControlVM.SpatialRef =
                OutputCSParameter.SpatialReference;
        }

        private EnumValueParameter<OutputCSSource> OutputCSOptionParameter { get; }
        private SpatialReferenceParameter OutputCSParameter { get; }
        public SpatialReferenceSelectorViewModel OutputCSControlVM { get; }
        public SpatialReferenceReadOnlyViewModel OutputCSReadOnlyControlVM { get; }

        public OutputCSSource OutputCSOptionValue
        {
            get => OutputCSOptionParameter.Value;
            set
            {
                // Changing and changed notifications wrap the write to the underlying parameter,
                // so bindings observe the new value.
                OnPropertyChanging();
                OutputCSOptionParameter.Value = value;
                OnPropertyChanged();
            }
        }

        public ISpatialReference OutputSpatialRefValue
        {
            get => OutputCSParameter.SpatialReference;
            set
            {
                OnPropertyChanging();
                OutputCSParameter.SpatialReference = value;
                OnPropertyChanged();
            }
        }

        #region ParameterPage members

        /// <summary>
        /// Non-short-circuit &amp; evaluates both sides. The page is complete when the base is
        /// complete and the active child is complete: the selector for OTHER, the read-only view
        /// for any other option.
        /// </summary>
        public override bool Complete => base.Complete & (OutputCSOptionValue == OutputCSSource.OTHER ? OutputCSControlVM.Complete : OutputCSReadOnlyControlVM.Complete);
        /// <summary>
        /// Only the active child's error is reported; base.Error is not included here, unlike in
        /// Complete.
        /// </summary>
        public override string Error => OutputCSOptionValue == OutputCSSource.OTHER ? OutputCSControlVM.Error : OutputCSReadOnlyControlVM.Error;

        #endregion

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            // The handler is detached only on the first dispose and only when disposing.
            // base.Dispose runs in every case.
            if (!IsDisposed)
            {
                if (disposing)
                {
                    OutputCSParameter.PropertyChanged -= OutputCSParameter_PropertyChanged;
                }
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
