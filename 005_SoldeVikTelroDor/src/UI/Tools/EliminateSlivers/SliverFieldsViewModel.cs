/*
 * Wraps the id field parameter, the origin field parameter and the modification type parameter as
 * bindable properties for one page. The field names and their AddField flags are read from and
 * written to the parameters directly, so the view model keeps no copy of them. Change events from
 * the parameters are turned into notifications for the field names and for Complete, and
 * validation results go to SetMessages. When the modification type is MERGE_BY_AREA, the origin
 * field is forced on and its toggle is locked; a change of host triggers re-validation of that
 * field.
 */
using System.ComponentModel;
using System.Windows.Input;
using ArcGIS.Desktop.Framework;
using SoldeVik.TelroDor.UI.Common;
using SoldeVik.TelroDor.UI.ViewModels;
using SoldeVik.TelroDor.Utilities;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.Tools.EliminateSlivers
{
    /// <summary>
    /// Parameter page view model for the eliminate slivers tool. The page holds the field 
    /// parameters for the sliver id and the sliver origin.
    /// </summary>
    public class SliverFieldsViewModel : ParameterPageViewModel
    {

        /// <summary>
        /// Its Value is the id field name and its AddField flag backs IdFieldEnabled.
        /// </summary>
        private readonly FieldParameter _idFieldNameParameter;

        private readonly FieldParameter _originFieldNameParameter;

        /// <summary>
        /// Its value decides whether the origin field is forced on and whether its toggle can
        /// change.
        /// </summary>
        private readonly EnumValueParameter<SliverModificationType> _sliverModificationParameter;

        /// <summary>
        /// Created on first read of ClearIdFieldCommand and cached, so every later read returns the
        /// same instance.
        /// </summary>
        private ICommand _clearIdFieldCommand;

        private ICommand _clearOriginFieldCommand;

        /// <summary>
        /// Backs OriginFieldCanChangeEnabled; it starts true and the constructor then sets it from
        /// the modification type.
        /// </summary>
        private bool _originFieldCanChangeEnabled = true;

        /// <summary>
        /// All three parameters also go to the base page as an array, so the checks in
        /// base.Complete can cover them.
        /// </summary>
        public SliverFieldsViewModel(FieldParameter idFieldNameParameter, FieldParameter originFieldNameParameter, EnumValueParameter<SliverModificationType> sliverModificationParameter)
            : base(new IParameter[] { idFieldNameParameter, originFieldNameParameter, sliverModificationParameter })
        {

            _title = UI.Properties.Resources.XtEliminateSliverFieldsPage_Title;

            _idFieldNameParameter = idFieldNameParameter;
            // PropertyChanged re-raises Complete and IdFieldName, Validated sends messages to the
            // IdFieldName key, and HostChanged starts re-validation.
            _idFieldNameParameter.PropertyChanged += OnIdFieldNameParameterOnPropertyChanged;

            _idFieldNameParameter.Validated += OnIdFieldNameParamValidated;
            _idFieldNameParameter.HostChanged += OnIdFieldNameDependencyParameterChanged;

            _originFieldNameParameter = originFieldNameParameter;
            _originFieldNameParameter.PropertyChanged += OnOriginFieldNameParameterOnPropertyChanged;

            _originFieldNameParameter.Validated += OnOriginFieldNameParamValidated;
            _originFieldNameParameter.HostChanged += OnOriginFieldNameDependencyParameterChanged;

            _sliverModificationParameter = sliverModificationParameter;
            _sliverModificationParameter.PropertyChanged += OnSliverModificationParameterPropertyChanged;

            // Applies the same rule as OnSliverModificationParameterPropertyChanged once, so the
            // page matches the starting value before any change event. With MERGE_BY_AREA at
            // start, OriginFieldEnabled becomes true and OriginFieldCanChangeEnabled false. Any
            // other value leaves OriginFieldEnabled as it was and sets the toggle flag to true.
            if (_sliverModificationParameter.Value == SliverModificationType.MERGE_BY_AREA)
                OriginFieldEnabled = true;

            OriginFieldCanChangeEnabled = !(_sliverModificationParameter.Value == SliverModificationType.MERGE_BY_AREA);
        }

        /// <summary>
        /// The view model can complete if the base page is complete, an enabled id field has a value, 
        /// and the origin field has a value when it is enabled (or required for the 'New' modification type).
        /// </summary>
        public override bool Complete
        {
            get
            {
                if (!base.Complete)
                    return false;

                // A disabled id field may stay empty, while an enabled one needs a non-empty name.
                if (IdFieldEnabled && string.IsNullOrEmpty(IdFieldName))
                    return false;

                // Under MERGE_BY_AREA the origin field must be both enabled and named, so an
                // enabled field with an empty name makes the page incomplete.
                if (_sliverModificationParameter.Value == SliverModificationType.MERGE_BY_AREA)
                {
                    return OriginFieldEnabled && !string.IsNullOrEmpty(OriginFieldName);
                }

                // For any other type, only an enabled origin field needs a name, and a disabled
                // one passes whatever its value.
                return !OriginFieldEnabled || !string.IsNullOrEmpty(OriginFieldName);
            }
        }

        public string IdFieldLabel
        {
            get { return _idFieldNameParameter.Label; }
        }

        public string IdFieldToolTip
        {
            get { return _idFieldNameParameter.Tooltip; }
        }

        public string IdFieldWatermark
        {
            get { return _idFieldNameParameter.Hint; }
        }

        /// <summary>
        /// Name of the field that holds the sliver id.
        /// </summary>
        public string IdFieldName
        {
            get { return _idFieldNameParameter.Value; }
            set
            {
                // Skips both notifications when the value is unchanged, for example when an
                // already empty name is cleared again.
                if (value == _idFieldNameParameter.Value)
                    return;

                // Changing is raised before the parameter is written and Changed after it, so
                // listeners see the old value first and then the new one.
                OnPropertyChanging("IdFieldName");
                _idFieldNameParameter.Value = value;
                OnPropertyChanged("IdFieldName");
            }
        }

        /// <summary>
        /// Whether the id field is added to the output.
        /// </summary>
        public bool IdFieldEnabled
        {
            get { return _idFieldNameParameter.AddField; }
            set
            {
                // Compares against the parameter's own flag, so a change made on the parameter
                // elsewhere is taken into account.
                if (value == _idFieldNameParameter.AddField)
                    return;

                OnPropertyChanging("IdFieldEnabled");
                _idFieldNameParameter.AddField = value;
                OnPropertyChanged("IdFieldEnabled");
            }
        }

        public string OriginFieldLabel
        {
            get { return _originFieldNameParameter.Label; }
        }

        public string OriginFieldToolTip
        {
            get { return _originFieldNameParameter.Tooltip; }
        }

        public string OriginFieldWatermark
        {
            get { return _originFieldNameParameter.Hint; }
        }

        /// <summary>
        /// Name of the field that holds the sliver origin.
        /// </summary>
        public string OriginFieldName
        {
            get { return _originFieldNameParameter.Value; }
            set
            {
                if (value == _originFieldNameParameter.Value)
                    return;

                OnPropertyChanging("OriginFieldName");
                _originFieldNameParameter.Value = value;
                OnPropertyChanged("OriginFieldName");
            }
        }

        /// <summary>
        /// Whether the origin field is added to the output.
        /// </summary>
        public bool OriginFieldEnabled
        {
            get { return _originFieldNameParameter.AddField; }
            set
            {
                if (value == _originFieldNameParameter.AddField)
                    return;

                OnPropertyChanging("OriginFieldEnabled");
                _originFieldNameParameter.AddField = value;
                OnPropertyChanged("OriginFieldEnabled");
            }
        }

        /// <summary>
        /// Disable the controls when the modification type to apply to a selected field is 'New'.
        /// </summary>
        public bool OriginFieldCanChangeEnabled
        {
            get { return _originFieldCanChangeEnabled; }
            set
            {
                if (value == _originFieldCanChangeEnabled)
                    return;

                OnPropertyChanging("OriginFieldCanChangeEnabled");
                _originFieldCanChangeEnabled = value;
                OnPropertyChanged("OriginFieldCanChangeEnabled");
            }
        }

        public ICommand ClearIdFieldCommand
        {
            get
            {
                // Executing it assigns an empty string through the IdFieldName setter, so the
                // parameter is updated and the usual notifications fire.
                return _clearIdFieldCommand ??= (new RelayCommand((_) =>
                {
                    IdFieldName = string.Empty;
                }));
            }
        }

        public ICommand ClearOriginFieldCommand
        {
            get
            {
                // Clears the origin name through OriginFieldName in the same way, even when the
                // toggle is locked under MERGE_BY_AREA.
                return _clearOriginFieldCommand ??= (new RelayCommand((_) =>
                {
                    OriginFieldName = string.Empty;
                }));
            }
        }

        private void OnSliverModificationParameterPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Acts only on ValueAsText notifications and ignores any other property change on the
            // modification parameter.
            if (e.PropertyName != PropertyNames2.Parameter.ValueAsText)
                return;

            // Switching to MERGE_BY_AREA forces the origin field on, but switching away does not
            // turn it off; it only unlocks the toggle.
            if (_sliverModificationParameter.Value == SliverModificationType.MERGE_BY_AREA)
                OriginFieldEnabled = true;

            OriginFieldCanChangeEnabled = !(_sliverModificationParameter.Value == SliverModificationType.MERGE_BY_AREA);
        }

        private void OnIdFieldNameParameterOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Complete is re-raised because its getter reads the parameter values directly, and
            // bindings to it would otherwise not refresh.
            if (e.PropertyName == PropertyNames2.Parameter.ValueAsText)
            {
                OnPropertyChanged("Complete");
            }
            // A "Value" change made on the parameter itself is passed on as IdFieldName, so the
            // bound text follows it.
            if (e.PropertyName == "Value")
            {
                OnPropertyChanged("IdFieldName");
            }
        }

        private void OnOriginFieldNameParameterOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == PropertyNames2.Parameter.ValueAsText)
            {
                OnPropertyChanged("Complete");
            }
            if (e.PropertyName == "Value")
            {
                OnPropertyChanged("OriginFieldName");
            }
        }

        private void OnIdFieldNameParamValidated(IParameter parameter, IMessageLog validationResult)
        {
            // Attaches the validation messages to the IdFieldName key, so they appear on that
            // bound control.
            SetMessages("IdFieldName", validationResult, true);
        }

        /// <summary>
        /// If the parameter the id field depends on changes, update the id field parameter.
        /// </summary>
        private async void OnIdFieldNameDependencyParameterChanged(IParameter parameter)
        {
            try
            {
                // Any exception from Validate is caught and dropped, so none escapes this async
                // void handler.
                await _idFieldNameParameter.Validate();
            }
            catch
            {
            }
        }

        private void OnOriginFieldNameParamValidated(IParameter parameter, IMessageLog validationResult)
        {
            // Sends the origin field's validation messages to the OriginFieldName key.
            SetMessages("OriginFieldName", validationResult, true);
        }

        /// <summary>
        /// If the parameter the origin field depends on changes, update the origin field parameter.
        /// </summary>
        private async void OnOriginFieldNameDependencyParameterChanged(IParameter parameter)
        {
            try
            {
                // Re-validates the origin field after its host changes, and any exception is
                // dropped as in the id field handler.
                await _originFieldNameParameter.Validate();
            }
            catch
            {
            }
        }
    }
}
