using System.ComponentModel;
using System.Windows.Input;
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

        private readonly FieldParameter _idFieldNameParameter;

        private readonly FieldParameter _originFieldNameParameter;

        private readonly EnumValueParameter<SliverModificationType> _sliverModificationParameter;

        private ICommand _clearIdFieldCommand;

        private ICommand _clearOriginFieldCommand;

        private bool _originFieldCanChangeEnabled = true;

        public SliverFieldsViewModel(FieldParameter idFieldNameParameter, FieldParameter originFieldNameParameter, EnumValueParameter<SliverModificationType> sliverModificationParameter)
            : base(new IParameter[] { idFieldNameParameter, originFieldNameParameter, sliverModificationParameter })
        {

            _title = SoldeVik_UtilitiesAGPLang.FieldsParameterPageTitle;

            _idFieldNameParameter = idFieldNameParameter;
            _idFieldNameParameter.PropertyChanged += OnIdFieldNameParameterOnPropertyChanged;

            _idFieldNameParameter.SetParameterParamValidated(OnIdFieldNameParamValidated);
            _idFieldNameParameter.SetParameterDependencyParamValidationTask(OnIdFieldNameDependencyParameterChanged);

            _originFieldNameParameter = originFieldNameParameter;
            _originFieldNameParameter.PropertyChanged += OnOriginFieldNameParameterOnPropertyChanged;

            _originFieldNameParameter.SetParameterParamValidated(OnOriginFieldNameParamValidated);
            _originFieldNameParameter.SetParameterDependencyParamValidationTask(OnOriginFieldNameDependencyParameterChanged);

            _sliverModificationParameter = sliverModificationParameter;
            _sliverModificationParameter.PropertyChanged += OnSliverModificationParameterPropertyChanged;

            if (_sliverModificationParameter.Value == SliverModificationType.New)
                OriginFieldEnabled = true;

            OriginFieldCanChangeEnabled = !(_sliverModificationParameter.Value == SliverModificationType.New);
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

                if (IdFieldEnabled && string.IsNullOrEmpty(IdFieldName))
                    return false;

                if (_sliverModificationParameter.Value == SliverModificationType.New)
                {
                    return OriginFieldEnabled && !string.IsNullOrEmpty(OriginFieldName);
                }

                return !OriginFieldEnabled || !string.IsNullOrEmpty(OriginFieldName);
            }
        }

        public string IdFieldLabel
        {
            get { return _idFieldNameParameter.ParameterLabel; }
        }

        public string IdFieldToolTip
        {
            get { return _idFieldNameParameter.ParameterToolTip; }
        }

        public string IdFieldWatermark
        {
            get { return _idFieldNameParameter.ParameterWatermarkText; }
        }

        /// <summary>
        /// Name of the field that holds the sliver id.
        /// </summary>
        public string IdFieldName
        {
            get { return _idFieldNameParameter.Value; }
            set
            {
                if (value == _idFieldNameParameter.Value)
                    return;

                NotifyPropertyChanging("IdFieldName");
                _idFieldNameParameter.Value = value;
                NotifyPropertyChanged("IdFieldName");
            }
        }

        /// <summary>
        /// Whether the id field parameter is enabled.
        /// </summary>
        public bool IdFieldEnabled
        {
            get { return _idFieldNameParameter.Enabled; }
            set
            {
                if (value == _idFieldNameParameter.Enabled)
                    return;

                NotifyPropertyChanging("IdFieldEnabled");
                _idFieldNameParameter.Enabled = value;
                NotifyPropertyChanged("IdFieldEnabled");
            }
        }

        public string OriginFieldLabel
        {
            get { return _originFieldNameParameter.ParameterLabel; }
        }

        public string OriginFieldToolTip
        {
            get { return _originFieldNameParameter.ParameterToolTip; }
        }

        public string OriginFieldWatermark
        {
            get { return _originFieldNameParameter.ParameterWatermarkText; }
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

                NotifyPropertyChanging("OriginFieldName");
                _originFieldNameParameter.Value = value;
                NotifyPropertyChanged("OriginFieldName");
            }
        }

        /// <summary>
        /// Whether the origin field parameter is enabled.
        /// </summary>
        public bool OriginFieldEnabled
        {
            get { return _originFieldNameParameter.Enabled; }
            set
            {
                if (value == _originFieldNameParameter.Enabled)
                    return;

                NotifyPropertyChanging("OriginFieldEnabled");
                _originFieldNameParameter.Enabled = value;
                NotifyPropertyChanged("OriginFieldEnabled");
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

                NotifyPropertyChanging("OriginFieldCanChangeEnabled");
                _originFieldCanChangeEnabled = value;
                NotifyPropertyChanged("OriginFieldCanChangeEnabled");
            }
        }

        public ICommand ClearIdFieldCommand
        {
            get
            {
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
                return _clearOriginFieldCommand ??= (new RelayCommand((_) =>
                {
                    OriginFieldName = string.Empty;
                }));
            }
        }

        private void OnSliverModificationParameterPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != PropertyNames2.Parameter.ValueAsText)
                return;

            if (_sliverModificationParameter.Value == SliverModificationType.New)
                OriginFieldEnabled = true;

            OriginFieldCanChangeEnabled = !(_sliverModificationParameter.Value == SliverModificationType.New);
        }

        private void OnIdFieldNameParameterOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == PropertyNames2.Parameter.ValueAsText)
            {
                NotifyPropertyChanged("Complete");
            }
            if (e.PropertyName == "Value")
            {
                NotifyPropertyChanged("IdFieldName");
            }
        }

        private void OnOriginFieldNameParameterOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == PropertyNames2.Parameter.ValueAsText)
            {
                NotifyPropertyChanged("Complete");
            }
            if (e.PropertyName == "Value")
            {
                NotifyPropertyChanged("OriginFieldName");
            }
        }

        private void OnIdFieldNameParamValidated(IParameter parameter, IMessageLog validationResult)
        {
            ParameterValidationChanged("IdFieldName", validationResult, true);
        }

        /// <summary>
        /// If the parameter the id field depends on changes, update the id field parameter.
        /// </summary>
        private async void OnIdFieldNameDependencyParameterChanged(IParameter parameter)
        {
            try
            {
                await _idFieldNameParameter.UpdateFieldsAsync();
            }
            catch
            {
            }
        }

        private void OnOriginFieldNameParamValidated(IParameter parameter, IMessageLog validationResult)
        {
            ParameterValidationChanged("OriginFieldName", validationResult, true);
        }

        /// <summary>
        /// If the parameter the origin field depends on changes, update the origin field parameter.
        /// </summary>
        private async void OnOriginFieldNameDependencyParameterChanged(IParameter parameter)
        {
            try
            {
                await _originFieldNameParameter.UpdateFieldsAsync();
            }
            catch
            {
            }
        }
    }
}
