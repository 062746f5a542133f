/*
 * A settings page that picks a folder mode for the export from an enum parameter and, for the
 * by-field mode, a field through a field-selector sub-page. The enum parameter and the field
 * selector are handed to the base page, and the sub-page wraps the same field selector, so a field
 * picked there is the one the base page holds. Error and Complete change with the chosen mode, and
 * only the by-field mode asks the sub-page. The parameter's change events are passed on as this
 * page's own properties, so the page must be disposed to drop its handler.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.UI.Tools.ExportDataToKml
{
    public sealed class FoldersViewModel : ParameterPageViewModel
    {
        public FoldersViewModel(FieldSelector classField, EnumValueParameter<KmlFoldersType> classBy)
            : base(new IParameter[] { classField, classBy })
        {
            // The page title comes from the enum parameter's Name.
            this._title = classBy.Name;
            this.ClassByParameter = classBy;
            this.ClassFieldParameter = classField;
            this.ClassByFieldViewModel = new FieldsSelectorViewModel(classField);
            // Sets the statistics property type this sub-page is given for its field changes; the
            // label page's sub-page is given a different one.
            this.ClassByFieldViewModel.ChangedByStatisticsProperty = StatisticsPropertyType.ClassByFieldChangedBy;
            this.AddSubPage(this.ClassByFieldViewModel);
            // Paired with the unsubscribe in Dispose; the parameter's event list keeps this page
            // reachable until then.
            this.ClassByParameter.PropertyChanged += ClassByParameter_PropertyChanged;
        }

        protected override void Dispose(bool disposing)
        {
            // Only unsubscribes on an explicit dispose that has not already run, so the handler is
            // removed once.
            if (!this.IsDisposed && disposing)
            {
                this.ClassByParameter.PropertyChanged -= ClassByParameter_PropertyChanged;
            }
            base.Dispose(disposing);
        }

        public override string Error
        {
            get
            {
                var errors = new StringBuilder();
                // Only BY_FIELD passes on the sub-page's error. Other modes give an empty string,
                // so a bad field choice does not show while the field is not in use.
                switch (this.ClassBy)
                {
                    case KmlFoldersType.BY_FIELD:
                        errors.Append(this.ClassByFieldViewModel.Error);
                        break;
                    default:
                        break;
                }
                return errors.ToString();
            }
        }

        public override bool Complete
        {
            get
            {
                // DONT_CREATE_FOLDERS is always complete. BY_FIELD needs an empty sub-page error
                // and a field selector that is not IsEmpty2. Any other mode uses base.Complete.
                switch (this.ClassBy)
                {
                    case KmlFoldersType.DONT_CREATE_FOLDERS:
                        return true;
                    case KmlFoldersType.BY_FIELD:
                        return string.IsNullOrEmpty(this.ClassByFieldViewModel.Error) && !this.ClassFieldParameter.IsEmpty2;
                    default:
                        return base.Complete;
                }
            }
        }

        private void ClassByParameter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Maps parameter property names onto this page's names: Value to ClassBy, Values to
            // IsFieldOptionAvailable, and Enabled to Enabled, so bindings to this page refresh.
            if (e.PropertyName == EnumValueParameter<KmlFoldersType>.ExpressionPropertyNames.Value) OnPropertyChanged(PropertyNames.ClassBy);
            else if (e.PropertyName == EnumValueParameter<KmlFoldersType>.ExpressionPropertyNames.Values) OnPropertyChanged(PropertyNames.IsFieldOptionAvailable);
            else if (e.PropertyName == PropertyNames2.Parameter.Enabled) OnPropertyChanged(PropertyNames.Enabled);
        }

        public EnumValueParameter<KmlFoldersType> ClassByParameter { get; }

        public FieldSelector ClassFieldParameter { get; }

        public FieldsSelectorViewModel ClassByFieldViewModel { get; }

        public bool Enabled
        {
            get { return this.ClassByParameter.Enabled; }
        }

        public bool IsFieldOptionAvailable
        {
            // True only when the parameter's allowed values contain BY_FIELD.
            get { return this.ClassByParameter.Values.Contains(KmlFoldersType.BY_FIELD); }
        }

        public KmlFoldersType ClassBy
        {
            get { return this.ClassByParameter.Value; }
            set
            {
                // Changing is raised before the write and Changed after it. If the parameter
                // raises its own Value change, the handler raises ClassBy a second time.
                this.OnPropertyChanging(PropertyNames.ClassBy);
                this.ClassByParameter.Value = value;
                this.OnPropertyChanged(PropertyNames.ClassBy);
            }
        }

        private static class PropertyNames
        {
            /// <summary>
            /// Names are computed once from member lambdas, so they stay in step with the property
            /// names.
            /// </summary>
            public static readonly string ClassBy = ReflectionNameHelper.GetMemberNameWithArg<FoldersViewModel, KmlFoldersType>(vm => vm.ClassBy);
            public static readonly string IsFieldOptionAvailable = ReflectionNameHelper.GetMemberNameWithArg<FoldersViewModel, bool>(vm => vm.IsFieldOptionAvailable);
            public static readonly string Enabled = ReflectionNameHelper.GetMemberNameWithArg<FoldersViewModel, bool>(vm => vm.Enabled);
        }
    }
}
