/*
 * Drives a page where the user picks how KML features are labelled: not at all, by layer, or by a
 * chosen field. The enum parameter holds that choice and a field parameter holds the field. A
 * fields control view model, built over the field parameter, writes its first selected source
 * field back into that parameter whenever its selection changes. Property changes on the enum
 * parameter are forwarded as LabelBy, IsFieldOptionAvailable and Enabled notifications so the view
 * can rebind. Error consults the fields control only in field mode; Complete also branches on the
 * mode.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Xml.Serialization;
using SoldeVik.TelroDor.Objects;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels.Pages
{
    /// <summary>
    /// View model for determining the field value for kml layer label.
    /// </summary>
    public sealed class KmlLabelByPageViewModel : ParameterPageViewModel
    {
        private readonly EnumValueParameter<KmlLabelByType> _labelByParameter;
        private readonly FieldParameter _labelByFieldParameter;
        
        private FieldsControlViewModel _fieldsControlVM;

        /// <summary>
        /// Create view model for determining a field for label value for kml layer.
        /// </summary>
        public KmlLabelByPageViewModel(EnumValueParameter<KmlLabelByType> labelBy, FieldParameter labelField) : base(labelBy, labelField)
        {
            _labelByParameter = labelBy;
            _labelByFieldParameter = labelField;

            _fieldsControlVM = new FieldsControlViewModel(false, LabelByFieldParameter, false);
            // This subscription is removed again in Dispose; the handler pushes the current
            // selection into LabelByFieldParameter.
            _fieldsControlVM.SelectionChanged += _fieldsControlVM_SelectionChanged;

            _title = LabelByParameter.GetDisplayName();

            AddLocalizationDependency(_fieldsControlVM);

            LabelByParameter.PropertyChanged += LabelByParameter_PropertyChanged;
        }

        /// <summary>
        /// Dispose resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the explicit dispose path releases the fields control, and the IsDisposed check
            // keeps it from being disposed a second time.
            if (!IsDisposed && disposing)
            {
                var fieldVM = FieldsControlVM;
                if (fieldVM != null)
                {
                    fieldVM.Dispose();
                    fieldVM.SelectionChanged -= _fieldsControlVM_SelectionChanged;
                }
            }

            base.Dispose(disposing);
        }

        #region Overrides

        /// <summary>
        /// Error strings for display to user.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations", Justification = "Handled by caller of property.")]
        public override string Error
        {
            get
            {
                switch (LabelBy)
                {
                    case KmlLabelByType.LABEL_BY_FIELD:                       
                        // Only field mode reports an error, taken from the fields control; the
                        // other two modes and any unlisted value report an empty string.
                        return FieldsControlVM.Error;
                    case KmlLabelByType.DONT_LABEL:
                    case KmlLabelByType.LABEL_BY_LAYER:
                    default:
                        return string.Empty;
                }
            }
        }
              
        /// <summary>
        /// Is tool parameter data and display name completed.
        /// </summary>
        public override bool Complete
        {
            get
            {
                switch (LabelBy)
                {
                    case KmlLabelByType.DONT_LABEL:
                        return true;
                    case KmlLabelByType.LABEL_BY_FIELD:
                        // Error here re-reads the property above, which in this mode returns the
                        // fields control's error, so both the control and the field parameter are
                        // consulted.
                        return String.IsNullOrEmpty(Error) && !LabelByFieldParameter.Completed();
                    case KmlLabelByType.LABEL_BY_LAYER:
                        return true;
                    default:
                        // Only values outside the three named modes fall back to the base page's
                        // completeness.
                        return base.Complete;
                }
            }
        }

        #endregion Overrides

        #region Event Handlers

        private void _fieldsControlVM_SelectionChanged(object sender, EventArgs e)
        {
            // Only the first selected item's source field is used; with an empty selection
            // FirstOrDefault yields the default value, which is then assigned as the label field.
            LabelByFieldParameter.LabelField = FieldsControlVM.SelectedItems.Select(f => f.SourceField).FirstOrDefault();
        }

        #endregion Event Handlers

        #region Data

        /// <summary>
        /// The names come from lambda expressions, so renaming a property keeps its notification
        /// name in step.
        /// </summary>
        private static class PropertyNames
        {
            public static readonly string Enabled = PropertyExtensions.GetPropertyName((KmlLabelByPageViewModel vm) => vm.Enabled);
            public static readonly string IsFieldOptionAvailable = PropertyExtensions.GetPropertyName((KmlLabelByPageViewModel vm) => vm.IsFieldOptionAvailable);
            public static readonly string LabelBy = PropertyExtensions.GetPropertyName((KmlLabelByPageViewModel vm) => vm.LabelBy);
        }

        #endregion Data

        #region Properties
        private void LabelByParameter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Each parameter property maps to one page property: Value to LabelBy, Values to
            // IsFieldOptionAvailable and Enabled to Enabled; any other property name is ignored.
            if (e.PropertyName == EnumValueParameter<KmlLabelByType>.PropertyNames.Value)
            {
                NotifyPropertyChanged(PropertyNames.LabelBy);
            }
            if (e.PropertyName == EnumValueParameter<KmlLabelByType>.PropertyNames.Values)
            {
                NotifyPropertyChanged(PropertyNames.IsFieldOptionAvailable);
            }
            if (e.PropertyName == ParameterBase.PropertyNames.Enabled)
            {
                NotifyPropertyChanged(PropertyNames.Enabled);
            }
        }

        /// <summary>
        /// Enum choice parameter for setting the label field value.
        /// </summary>
        public EnumValueParameter<KmlLabelByType> LabelByParameter
        {
            get
            {
                return _labelByParameter;
            }
        }

        /// <summary>
        /// Field parameter holding the field used for the label value.
        /// </summary>
        public FieldParameter LabelByFieldParameter
        {
            get
            {
                return _labelByFieldParameter;
            }
        }

        /// <summary>
        /// The fields control for the field picker; it is assigned only in the constructor, so the
        /// view binds to the same instance for the page's lifetime.
        /// </summary>
        public FieldsControlViewModel FieldsControlVM
        {
            get
            {
                return _fieldsControlVM;
            }
        }

        /// <summary>
        /// Whether the label option parameter is enabled.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return LabelByParameter.Enabled;
            }
        }
                
        public bool IsFieldOptionAvailable
        {
            get
            {
                // True only when LABEL_BY_FIELD is among the allowed values; the view learns of
                // changes through the Values notification forwarded above.
                return LabelByParameter.Values.Contains(KmlLabelByType.LABEL_BY_FIELD);
            }
        }

        public KmlLabelByType LabelBy
        {
            get
            {
                return LabelByParameter.Value;
            }
            set
            {
                // If the parameter raises its own Value change on this write, the handler above
                // forwards it as a further LabelBy notification.
                NotifyPropertyChanging(PropertyNames.LabelBy);
                LabelByParameter.Value = value;
                NotifyPropertyChanged(PropertyNames.LabelBy);
            }
        }

        #endregion Properties
    }
}
