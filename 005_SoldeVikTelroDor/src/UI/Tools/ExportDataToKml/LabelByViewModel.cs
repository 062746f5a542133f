/*
 * A settings page that picks a labelling mode from an enum parameter and, for the by-field mode, a
 * field through a field-selector sub-page that wraps the same field selector handed to the base
 * page. Error and Complete depend on the current mode: the field mode needs a valid, non-empty
 * field, while the no-label and by-layer modes are always complete. Events from the enum parameter
 * are passed on under this page's own property names, so views bound here refresh when the value,
 * the allowed values or the enabled state change. Dispose removes that subscription.
 */
using System;
using System.ComponentModel;
using System.Linq;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.UI.Tools.ExportDataToKml
{
    public sealed class LabelByViewModel : ParameterPageViewModel
    {
        public LabelByViewModel(EnumValueParameter<KmlLabelByType> labelBy, FieldSelector labelField)
            : base(new IParameter[] { labelBy, labelField })
        {
            // The page title comes from the enum parameter's Name.
            this._title = labelBy.Name;
            this.LabelByParameter = labelBy;
            this.LabelByFieldParameter = labelField;
            // The sub-page edits the same field selector instance passed to the base constructor.
            this.LabelByFieldViewModel = new FieldsSelectorViewModel(this.LabelByFieldParameter);
            // Sets the statistics property type for this sub-page's field changes; it differs from
            // the folders page's one.
            this.LabelByFieldViewModel.ChangedByStatisticsProperty = StatisticsPropertyType.LabelByFieldChangedBy;
            this.AddSubPage(this.LabelByFieldViewModel);
            // Undone in Dispose; until then the parameter keeps this page reachable through its
            // event.
            this.LabelByParameter.PropertyChanged += LabelByParameter_PropertyChanged;
        }

        protected override void Dispose(bool disposing)
        {
            // Unsubscribes only on an explicit dispose that has not run yet.
            if (!this.IsDisposed && disposing)
            {
                this.LabelByParameter.PropertyChanged -= LabelByParameter_PropertyChanged;
            }
            base.Dispose(disposing);
        }

        public override string Error
        {
            get
            {
                // Only LABEL_BY_FIELD reports the sub-page's error. Every other mode returns an
                // empty string, so an unused field choice never blocks the page.
                switch (this.LabelBy)
                {
                    case KmlLabelByType.LABEL_BY_FIELD:
                        return this.LabelByFieldViewModel.Error;
                    default:
                        return string.Empty;
                }
            }
        }

        public override bool Complete
        {
            get
            {
                switch (this.LabelBy)
                {
                    case KmlLabelByType.DONT_LABEL:
                        return true;
                    case KmlLabelByType.LABEL_BY_FIELD:
                        // this.Error here is the sub-page's error, because Error passes it on in
                        // this mode. Completion also needs a field selector that is not IsEmpty2.
                        return string.IsNullOrEmpty(this.Error) && !this.LabelByFieldParameter.IsEmpty2;
                    case KmlLabelByType.LABEL_BY_LAYER:
                        return true;
                    default:
                        // Reached only for enum values not listed above.
                        return base.Complete;
                }
            }
        }

        private void LabelByParameter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Value maps to LabelBy, and Enabled maps to Enabled. A change to Values refreshes
            // both option flags, since adding or removing allowed values can change either.
            if (e.PropertyName == EnumValueParameter<KmlLabelByType>.ExpressionPropertyNames.Value) OnPropertyChanged(PropertyNames.LabelBy);
            else if (e.PropertyName == EnumValueParameter<KmlLabelByType>.ExpressionPropertyNames.Values)
            {
                OnPropertyChanged(PropertyNames.IsFieldOptionAvailable);
                OnPropertyChanged(PropertyNames.IsLayerOptionAvailable);
            }
            else if (e.PropertyName == PropertyNames2.Parameter.Enabled) OnPropertyChanged(PropertyNames.Enabled);
        }

        public EnumValueParameter<KmlLabelByType> LabelByParameter { get; }

        public FieldSelector LabelByFieldParameter { get; }

        public FieldsSelectorViewModel LabelByFieldViewModel { get; }

        public bool Enabled
        {
            get { return this.LabelByParameter.Enabled; }
        }

        public bool IsFieldOptionAvailable
        {
            // True only when the allowed values contain LABEL_BY_FIELD.
            get { return this.LabelByParameter.Values.Contains(KmlLabelByType.LABEL_BY_FIELD); }
        }

        public bool IsLayerOptionAvailable
        {
            // True only when the allowed values contain LABEL_BY_LAYER.
            get { return this.LabelByParameter.Values.Contains(KmlLabelByType.LABEL_BY_LAYER); }
        }

        public KmlLabelByType LabelBy
        {
            get { return this.LabelByParameter.Value; }
            set
            {
                // Changing is raised before the parameter is written and Changed after it. If the
                // parameter raises its own Value event, the handler raises LabelBy again.
                this.OnPropertyChanging(PropertyNames.LabelBy);
                this.LabelByParameter.Value = value;
                this.OnPropertyChanged(PropertyNames.LabelBy);
            }
        }

        private static class PropertyNames
        {
            /// <summary>
            /// Each name is read once from a member lambda, so renaming a property updates its
            /// notification string.
            /// </summary>
            public static readonly string LabelBy = ReflectionNameHelper.GetMemberNameWithArg<LabelByViewModel, KmlLabelByType>(vm => vm.LabelBy);
            public static readonly string IsFieldOptionAvailable = ReflectionNameHelper.GetMemberNameWithArg<LabelByViewModel, bool>(vm => vm.IsFieldOptionAvailable);
            public static readonly string IsLayerOptionAvailable = ReflectionNameHelper.GetMemberNameWithArg<LabelByViewModel, bool>(vm => vm.IsLayerOptionAvailable);
            public static readonly string Enabled = ReflectionNameHelper.GetMemberNameWithArg<LabelByViewModel, bool>(vm => vm.Enabled);
        }
    }
}
