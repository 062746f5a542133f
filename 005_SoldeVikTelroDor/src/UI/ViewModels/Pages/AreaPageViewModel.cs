using System.ComponentModel;
using SoldeVik.TelroDor.Parameters;


namespace SoldeVik.TelroDor.UI.ViewModels.Pages
{
    /// <summary>
    /// View model for entering an area in metric or imperial units.
    /// </summary>
    public class AreaPageViewModel : ParameterPageViewModel
    {
        private readonly AreaControlViewModel _areaControl;

        /// <summary>
        /// Access to the area.
        /// </summary>
        public AreaControlViewModel AreaControl => _areaControl;


        /// <summary>
        /// Construct the area view model.
        /// </summary>
        public AreaPageViewModel(INumericParameter areaParameter) : base(areaParameter)
        {
            _areaControl = new AreaControlViewModel(areaParameter, null);

            AddLocalizationDependency(AreaControl);
            areaParameter.PropertyChanged += DistancePageViewModel_PropertyChanged;
            areaParameter.DependentParameterChanged += DistancePageViewModel_DependentParameterChanged;
        }


        private void DistancePageViewModel_DependentParameterChanged(IToolParameter parameter)
        {
            if (parameter is IDataSourceParameter)
                AreaControl.NotifyPropertyChanged(string.Empty);
        }

        private void DistancePageViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            AreaControl.NotifyPropertyChanged(string.Empty);
        }

        /// <summary>
        /// Dispose of resources.
        /// </summary>
        /// <param name="disposing">Is being called from the Dispose function</param>
        protected override void Dispose(bool disposing)
        {
            if (!IsDisposed && disposing)
            {
                var areaControl = AreaControl;
                if (areaControl != null)
                {
                    areaControl.Dispose();
                }
            }

            base.Dispose(disposing);
        }


        #region Overrides

        /// <summary>
        /// The error for display to user.
        /// </summary>
        public override string Error
        {
            get { return AreaControl.Error; }
        }

        /// <summary>
        /// Is this page ready for execution.
        /// </summary>
        public override bool Complete
        {
            get
            {
                var ptype = AreaParameter.ParameterType;
                return ptype != ParameterType.Required || AreaControl.ValueAsDouble.HasValue;
            }
        }

        #endregion Overrides

        /// <summary>
        /// Whether the label of the area control is shown.
        /// </summary>
        public bool ShowLabel
        {
            get { return AreaControl.ShowLabel; }
            set { AreaControlViewModel.SetShowLabel(AreaControl, value); }
        }

        /// <summary>
        /// Whether the slider of the area control is shown.
        /// </summary>
        public bool ShowSlider
        {
            get { return AreaControl.ShowSlider; }
            set { AreaControlViewModel.SetShowSlider(AreaControl, value); }
        }
    }
}
