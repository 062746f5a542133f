/*
 * Backs a settings page that chooses how KML output is grouped into folders, using one enum
 * parameter for the grouping mode and one field parameter for the grouping field. The constructor
 * subscribes to two sources: field selections made in the embedded fields control are written back
 * into the field parameter, and changes on the enum parameter are re-raised as this view model's
 * own bindable property notifications. Validation depends on the mode, so the field control's
 * error counts only while grouping is by field. PropertyNames holds the notification names, built
 * from property expressions.
 */
using System.ComponentModel;
using System.Linq;
using System.Text;
using SoldeVik.TelroDor.Tools.Parameters;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Core;
using System;
using System.Linq.Expressions;
using ArcGIS.Desktop.Framework.Contracts;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels.Pages
{
    public sealed class KmlFoldersPageViewModel : ParameterPageViewModel
    {
        #region Private members

        private FieldsControlViewModel _fieldsControlVM;

        private readonly EnumValueParameter<KmlFoldersType> _classByParameter;
        private readonly FieldParameter _classFieldParameter;

        #endregion

        #region Construcor

        public KmlFoldersPageViewModel(FieldParameter classField, EnumValueParameter<KmlFoldersType> classBy)
            : base(classField, classBy)
        {
            _classByParameter = classBy;
            _classFieldParameter = classField;

            // The page title is taken from the mode parameter's display name, not from a resource
            // string.
            _title = _classByParameter.DisplayName;

            _fieldsControlVM = FieldsControlViewModel.Create(false, classField, false);
            // Both subscriptions are made before the constructor returns, so selection and mode
            // changes made from then on reach this view model.
            _fieldsControlVM.SelectionChanged += _fieldsControlVM_SelectionChanged;
            classBy.PropertyChanged += ClassByParameter_PropertyChanged;
        }
        #endregion

        // Disposer
        protected override void Dispose(bool disposing)
        {
            // Cleanup of the owned fields control runs only on an explicit dispose and only once;
            // base.Dispose still runs in every case.
            if (!IsDisposed && disposing)
            {
                if (_fieldsControlVM != null)
                {
                    _fieldsControlVM.SelectionChanged -= _fieldsControlVM_SelectionChanged;
                    _fieldsControlVM.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #region Properties

        public override string Error
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                KmlFoldersType value = _classByParameter.Value;
                // Only BY_FIELD adds anything: in any other mode an unchosen or invalid field does
                // not block the page, and an empty string is returned.
                switch (value)
                {
                    case KmlFoldersType.BY_FIELD:
                        sb.AppendLine(_fieldsControlVM.Error);
                        break;
                    default:
                        break;
                }
                return sb.ToString();
            }
        }

        // For binding

        public EnumValueParameter<KmlFoldersType> ClassByParameter
        {
            get { return _classByParameter; }
        }
        public FieldParameter ClassFieldParameter
        {
            get { return _classFieldParameter; }
        }

        public FieldsControlViewModel FieldsControlVM
        {
            get { return _fieldsControlVM; }
        }
        public bool Enabled
        {
            get { return _classByParameter.Enabled; }
        }

        public bool IsFieldOptionAvailable
        {
            get
            {
                // True only when BY_FIELD is among the mode parameter's allowed values; the mode
                // handler re-raises this whenever that list changes.
                return (_classByParameter.Values.Contains(KmlFoldersType.BY_FIELD));
            }
        }

        public KmlFoldersType ClassBy
        {
            get { return _classByParameter.Value; }
            set
            {
                // The parameter's own Value change also reaches ClassByParameter_PropertyChanged,
                // which raises ClassBy changed again.
                OnPropertyChanging(PropertyNames.ClassBy);
                _classByParameter.Value = value;
                OnPropertyChanged(PropertyNames.ClassBy);
            }
        }

        #endregion

        #region Private methods

        private void _fieldsControlVM_SelectionChanged(object sender, EventArgs e)
        {
            // Only the first selected entry is used; with nothing selected, FirstOrDefault gives
            // the default value and the parameter is set to that.
            _classFieldParameter.Value = _fieldsControlVM.SelectedPrimitiveCodedVM.Select(f => f.Field).FirstOrDefault();
        }


        private void ClassByParameter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == EnumValueParameter<KmlFoldersType>.PropertyNames.Value)
            {
                OnPropertyChanged(PropertyNames.ClassBy);
            }
            else
            if (e.PropertyName == EnumValueParameter<KmlFoldersType>.PropertyNames.Values)
            {
                OnPropertyChanged(PropertyNames.IsFieldOptionAvailable);
            }
            else if (e.PropertyName == nameof(this.Enabled))
            {
                OnPropertyChanged(PropertyNames.Enabled);
            }
        }

        #endregion

        #region Property names

        static class PropertyNames
        {
            /// <summary>
            /// Names come from lambda expressions instead of literals, so renaming a property keeps
            /// its notification string in step.
            /// </summary>
            public static readonly string ClassBy = ExpressionExtensions.GetPropertyName<KmlFoldersPageViewModel, KmlFoldersType>((vm) => vm.ClassBy);
            public static readonly string IsFieldOptionAvailable = ExpressionExtensions.GetPropertyName<KmlFoldersPageViewModel, bool>((vm) => vm.IsFieldOptionAvailable);
            public static readonly string Enabled = ExpressionExtensions.GetPropertyName<KmlFoldersPageViewModel, bool>((vm) => vm.Enabled);
        }

        #endregion

    }
}
