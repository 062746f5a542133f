/*
 * Tracks the spatial extent of the chosen input features, optionally combined with mask features,
 * and derives grid dimensions from that extent and a user-supplied cell size. Property-change
 * events on the three parameters drive the updates: input or mask changes refetch the extent
 * asynchronously and then recompute the grid size, while cell size changes only recompute the grid
 * size. Extent and grid values are exposed as bindable properties, and any failure resets them to
 * zero rather than propagating.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Parameters;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public sealed class GridDefinitionViewModel : ParameterPageViewModel
    {
        private readonly SourceItemList _inputFeaturesParameter;
        private readonly SourceItemList _maskFeaturesParameter;
        private readonly DoubleValueParameter _cellSizeParameter;
        private double _gridWidth;
        private double _gridHeight;
        private double _extentWidth;
        private double _extentHeight;

        /// <summary>
        /// Only the cell size parameter goes to the base page; input and mask parameters are
        /// observed for extent changes but not managed as this page's own parameters.
        /// </summary>
        public GridDefinitionViewModel(
            SourceItemList inputFeaturesParameter,
            SourceItemList maskFeaturesParameter,
            DoubleValueParameter cellSizeParameter)
            : base(new IParameter[] { cellSizeParameter })
        {
            _inputFeaturesParameter = inputFeaturesParameter;
            _maskFeaturesParameter = maskFeaturesParameter;
            _cellSizeParameter = cellSizeParameter;

            var cellSizeViewModel = new DistanceSelectorViewModel(cellSizeParameter);
            // The cell size selector is neither required nor advanced, so whether a value is
            // needed is decided by Complete below instead.
            cellSizeViewModel.IsRequired(false);
            cellSizeViewModel.IsAdvanced(false);
            CellSizeViewModel = cellSizeViewModel;
            BindChildViewModel(CellSizeViewModel);

            // Handlers are attached last, after every field and CellSizeViewModel are assigned, so
            // an event raised during subscription finds a fully built object.
            _inputFeaturesParameter.PropertyChanged += OnInputFeaturesParameterPropertyChanged;
            _maskFeaturesParameter.PropertyChanged += OnMaskFeaturesParameterPropertyChanged;
            _cellSizeParameter.PropertyChanged += OnCellSizeParameterPropertyChanged;
        }

        public DistanceSelectorViewModel CellSizeViewModel { get; }

        public double GridWidth
        {
            get => _gridWidth;
            set => SetProperty(ref _gridWidth, value);
        }

        public double GridHeight
        {
            get => _gridHeight;
            set => SetProperty(ref _gridHeight, value);
        }

        public double ExtentWidth
        {
            get => _extentWidth;
            set => SetProperty(ref _extentWidth, value);
        }

        public double ExtentHeight
        {
            get => _extentHeight;
            set => SetProperty(ref _extentHeight, value);
        }

        /// <summary>
        /// A disabled cell size never blocks completion; an enabled one needs a non-null value in
        /// addition to the base checks.
        /// </summary>
        public override bool Complete => base.Complete && (!_cellSizeParameter.IsEnabled || _cellSizeParameter.Value.HasValue);

        /// <summary>
        /// Null or empty messages are dropped so the joined text has no blank lines, and the
        /// selector's error is shown only while the cell size is enabled.
        /// </summary>
        public override string Error => string.Join(Environment.NewLine, new[]
        {
            base.Error,
            _cellSizeParameter.IsEnabled
                ? CellSizeViewModel.Error
                : null
        }.Where(error => !error.IsNullOrEmpty()));

        protected override void Dispose(bool disposing)
        {
            if (!IsDisposed && disposing)
            {
                // Detaching here stops the longer-lived parameters from keeping this view model
                // alive and from calling into it after disposal.
                _inputFeaturesParameter.PropertyChanged -= OnInputFeaturesParameterPropertyChanged;
                _maskFeaturesParameter.PropertyChanged -= OnMaskFeaturesParameterPropertyChanged;
                _cellSizeParameter.PropertyChanged -= OnCellSizeParameterPropertyChanged;
            }

            base.Dispose(disposing);
        }

        private async void OnInputFeaturesParameterPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change of value text or of the use-selection flag can alter the extent; other
            // property changes are ignored.
            if (!Equals(e.PropertyName, PropertyNames2.Parameter.ValueAsText)
                && !Equals(e.PropertyName, PropertyNames2.DatasetProperties.UseSelection))
            {
                return;
            }

            await UpdateRasterExtent();
        }

        private async void OnMaskFeaturesParameterPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!Equals(e.PropertyName, PropertyNames2.Parameter.ValueAsText)
                && !Equals(e.PropertyName, PropertyNames2.DatasetProperties.UseSelection))
            {
                return;
            }

            await UpdateRasterExtent();
        }

        private void OnCellSizeParameterPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (Equals(e.PropertyName, PropertyNames2.Parameter.ValueAsText))
            {
                UpdateGridSize();
            }
        }

        private async Task UpdateRasterExtent()
        {
            try
            {
                // With no input features the extent stays null, so both extent dimensions become
                // 0.
                IEnvelope extent = null;
                if (!_inputFeaturesParameter.IsEmpty)
                {
                    // The mask parameter is passed along so the returned extent can reflect it as
                    // well as the inputs.
                    extent = await _inputFeaturesParameter.GetExtentAsync(_maskFeaturesParameter);
                }

                ExtentWidth = extent?.Width ?? 0;
                ExtentHeight = extent?.Height ?? 0;
            }
            catch
            {
                ExtentWidth = 0;
                ExtentHeight = 0;
            }

            // Runs after both the success and failure paths so the grid always matches the current
            // extent, including a zero one.
            UpdateGridSize();
        }

        private void UpdateGridSize()
        {
            try
            {
                var cellSize = _cellSizeParameter.Value;
                // If no cell size is set, reading Value on the empty nullable throws
                // InvalidOperationException, which the catch turns into a 0 by 0 grid.
                var size = GridSizeCalculator.Calculate(ExtentWidth, ExtentHeight, cellSize.Value, int.MaxValue);
                (GridWidth, GridHeight) = size;
            }
            catch
            {
                GridWidth = 0;
                GridHeight = 0;
            }
        }
    }
}
