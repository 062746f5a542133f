/*
 * Backs a page for defining a buffer: a buffer type, plus either a constant distance or a field
 * from a chosen feature layer. Only the buffer type parameter goes to the base page. The distance
 * and field parameters get control view models owned here, and the field and layer parameters are
 * watched through PropertyChanged. Choosing a layer reloads the field list, and selecting a field
 * writes it back to the field parameter. A change to the field parameter's value makes the page
 * re-announce whether the field selector is visible. What counts as complete depends on the
 * current buffer type.
 */
using System;
using System.ComponentModel;
using System.Linq;
using SoldeVik.TelroDor.Objects;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Utilities;
using SoldeVik.TelroDor.Internal;
namespace SoldeVik.TelroDor.UI.ViewModels.Pages
{
    public sealed class BufferSelectionPageViewModel : ParameterPageViewModel
    {
        private readonly EnumValueParameter<BufferType> _bufferTypeParameter;
        private readonly INumericParameter _bufferValueParameter;
        private readonly FieldParameter _bufferFieldParameter;
        private readonly FeatureLayerParameter _bufferDefinitionLayerParameter;
        private readonly FieldsControlViewModel _bufferFieldVM;
        private readonly DistanceControlViewModel _bufferValueVM;

        public BufferSelectionPageViewModel(
            EnumValueParameter<BufferType> bufferTypeParameter,
            INumericParameter bufferValueParameter,
            FieldParameter bufferFieldParameter,
            FeatureLayerParameter bufferDefinitionLayerParameter
        ) : base(bufferTypeParameter)
        {
            _bufferTypeParameter = bufferTypeParameter;
            _bufferValueParameter = bufferValueParameter;
            _bufferFieldParameter = bufferFieldParameter;
            _bufferDefinitionLayerParameter = bufferDefinitionLayerParameter;
            _bufferFieldVM = _bufferFieldParameter.CreateControlViewModel(false, includeNewField: false);
            _bufferFieldVM.SelectionChanged += OnBufferFieldVMSelectionChanged;
            // The distance control is built with null as its second argument and with its own
            // title hidden.
            _bufferValueVM = DistanceControlViewModel.Create(_bufferValueParameter, null);
            _bufferValueVM.DisplayTitle = false;
            AddChildViewModel(_bufferFieldVM);
            AddChildViewModel(_bufferValueVM);
            // These subscriptions come last, after both child controls exist, because the handlers
            // use _bufferFieldVM.
            _bufferDefinitionLayerParameter.PropertyChanged += BufferDefinitionLayerParameter_PropertyChanged;
            _bufferFieldParameter.PropertyChanged += BufferFieldParameter_PropertyChanged;
        }

        /// <summary>
        /// Only changes to Value are relayed, and the view is then told to re-read
        /// BufferFieldSelectorVisible.
        /// </summary>
        private void BufferFieldParameter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals(nameof(FieldParameter.Value)))
                NotifyPropertyChanged(nameof(BufferFieldSelectorVisible));
        }

        /// <summary>
        /// This handler runs only when the layer's Value changes and the field parameter has search
        /// options. The search is pointed at the new layer first, and then the field list is
        /// replaced with the search result once it completes.
        /// </summary>
        private async void BufferDefinitionLayerParameter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if ((e.PropertyName == nameof(FeatureLayerParameter.Value) && !(_bufferFieldParameter?.SearchOptions is null)))
            {
                _bufferFieldParameter.SearchOptions.MapMember = _bufferDefinitionLayerParameter.Value; 
                _bufferFieldVM.Fields = await _bufferFieldParameter.SearchOptions.SearchFieldsModelAsync(true, false);
            }
        }

        private EnumValueParameter<BufferType> BufferTypeParameter => _bufferTypeParameter;
        private INumericParameter BufferValueParameter => _bufferValueParameter;
        private FieldParameter BufferFieldParameter => _bufferFieldParameter;
        private FeatureLayerParameter BufferDefinitionLayerParameter => _bufferDefinitionLayerParameter;

        /// <summary>
        /// SelectionChanged is unhooked before the field control is disposed, so later selection
        /// changes no longer reach this page.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!IsDisposed && disposing)
            {
                if (_bufferFieldVM != null)
                {
                    _bufferFieldVM.SelectionChanged -= OnBufferFieldVMSelectionChanged;
                    _bufferFieldVM.Dispose();
                }

                _bufferValueVM?.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// With CONSTANT, only a non-null distance is needed. With FIELD, the page needs a selected
        /// field, no errors on the field parameter and a non-null field value. Any other type, such
        /// as NO_BUFFER, counts as complete straight away.
        /// </summary>
        public override bool Complete
        {
            get
            {
                var bufferValue = _bufferValueVM.Distance;
                var bufferType = BufferType;
                return bufferType == BufferType.CONSTANT ? bufferValue is not null :
                    bufferType == BufferType.FIELD ? _bufferFieldVM.HasSelectedFields && !BufferFieldParameter.HasErrors && BufferFieldParameter.Value is not null :
                        true;
            }
        }

        /// <summary>
        /// This forwards to the field control and stores nothing on the page.
        /// </summary>
        public StatisticsPropertyType? FieldChangedByStatisticsProperty
        {
            get => _bufferFieldVM.FieldChangedByStatisticsProperty;
            set => _bufferFieldVM.FieldChangedByStatisticsProperty = value;
        }

        /// <summary>
        /// Without a buffer type parameter, the getter reports NO_BUFFER. The setter wraps the
        /// write in changing and changed notifications.
        /// </summary>
        public BufferType BufferType
        {
            get => BufferTypeParameter is null ? BufferType.NO_BUFFER : BufferTypeParameter.Value;
            set
            {
                NotifyPropertyChanging(nameof(BufferType));
                BufferTypeParameter.Value = value;
                NotifyPropertyChanged(nameof(BufferType));
            }
        }

        /// <summary>
        /// The selector shows only when the field option is available and the field parameter
        /// exists and is visible.
        /// </summary>
        public bool BufferFieldSelectorVisible => BufferFieldOptionVisible && BufferFieldParameter is not null && BufferFieldParameter.IsVisible();

        /// <summary>
        /// This is false when there is no layer parameter and true while no layer is chosen.
        /// Otherwise the chosen layer must pass IsValidTocItem, and a value that is not an ITocItem
        /// reaches it as null through the as cast.
        /// </summary>
        public bool BufferFieldOptionVisible
        {
            get
            {
                var bufferFeatureLayerParameter = BufferDefinitionLayerParameter;
                if (bufferFeatureLayerParameter is null)
                    return false;
                var mapMember = bufferFeatureLayerParameter.Value;
                return mapMember is null || bufferFeatureLayerParameter.IsValidTocItem(mapMember as ITocItem);
            }
        }

        public FieldsControlViewModel BufferFieldVM => _bufferFieldVM;
        public DistanceControlViewModel BufferValueVM => _bufferValueVM;

        /// <summary>
        /// The first selected field's Field is copied into the parameter, or null when nothing is
        /// selected; any other selections are ignored.
        /// </summary>
        private void OnBufferFieldVMSelectionChanged(object sender, EventArgs e)
        {
            if (_bufferFieldParameter is {})
                _bufferFieldParameter.Value = _bufferFieldVM.SelectedFields.Select(f => f.Field).FirstOrDefault();
        }
    }
}
