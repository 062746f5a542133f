/*
 * Presents fishnet cell settings to the UI for either hexagonal or rectangular cells, over tool
 * parameter objects the caller passes in. The constructor stores those parameters, registers the
 * two index field name parameters with the base under their property names, and wraps the numeric
 * and index parameters in child control view models. It also listens to validation of the cell
 * shape parameter so the two shape flags are re-notified. Complete, Error and Warning look only at
 * the inputs that belong to the current shape. Most setters write straight to the parameter and
 * raise changing and changed notifications, including those of dependent properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.UI.Common;
using SoldeVik.TelroDor.Validation;

namespace SoldeVik.TelroDor.UI.ViewModels.Pages
{
	public sealed class FishnetCellShapePageViewModel : ParameterPageViewModel
	{
		/// <summary>
		/// The parameters are held by reference and are not created here; the page reads and writes
		/// their values, and the base constructor also receives fishnetCell, rowIndexField and
		/// colIndexField.
		/// </summary>
		private readonly LengthValueParameter edgeLength;
		private readonly LengthValueParameter radius;
		private readonly AreaParameter area;
		private readonly DoubleValueParameter rotationAngle;
		private readonly IntValueParameter rowsCnt;
		private readonly LengthValueParameter rowsSize;
		private readonly EnumValueParameter<IndexType> rowsIndex;

		private readonly IntValueParameter columnsCnt;
		private readonly LengthValueParameter columnsSize;
		private readonly EnumValueParameter<IndexType> columnsIndex;

		private readonly ExtentParameter extent;
		private readonly EnumValueParameter<FishnetCellShape> fishnetCell;
		private readonly EnumValueParameter<HexagonParameter> hexagon;

		private readonly EnumValueParameter<RectangleSideParameter> rowsSide;
		private readonly StringValueParameter rowIndexField;
		private readonly EnumValueParameter<RectangleSideParameter> columnsSide;
		private readonly StringValueParameter colIndexField;

		/// <summary>
		/// Child view models created in the constructor and released in Dispose; the Error and
		/// Warning texts are gathered from them.
		/// </summary>
		private readonly DistanceControlViewModel edgeLengthVM;
		private readonly DistanceControlViewModel radiusVM;
		private readonly AreaControlViewModel areaVM;
		private readonly DistanceControlViewModel cellRotationAngleVM;
		private readonly DistanceControlViewModel rowsCntVM;
		private readonly DistanceControlViewModel rowsSizeVM;
		private readonly EnumValueControlViewModel<IndexType> rowsIndexVM;
		private readonly DistanceControlViewModel colsCntVM;
		private readonly DistanceControlViewModel colsSizeVM;
		private readonly EnumValueControlViewModel<IndexType> colsIndexVM;

		/// <summary>
		/// Both commands clear a name through its property setter, so the equality check and the
		/// change notifications apply.
		/// </summary>
		private readonly ICommand clearColumnsIndexFieldNameCommand;
		private readonly ICommand clearRowsIndexFieldNameCommand;

		public FishnetCellShapePageViewModel(
			LengthValueParameter edgeLength,
			LengthValueParameter radius,
			AreaParameter area,
			DoubleValueParameter rotationAngle,
			IntValueParameter rowsCnt,
			IntValueParameter columnsCnt,
			LengthValueParameter rowsSize,
			LengthValueParameter columnsSize,
			EnumValueParameter<IndexType> columnsIndex,
			EnumValueParameter<IndexType> rowsIndex,
			ExtentParameter extent,
			EnumValueParameter<FishnetCellShape> fishnetCell,
			EnumValueParameter<HexagonParameter> hexagon,
			EnumValueParameter<RectangleSideParameter> rowsSide,
			EnumValueParameter<RectangleSideParameter> columnsSide,
			StringValueParameter rowIndexField,
			StringValueParameter colIndexField) : base(fishnetCell, rowIndexField, colIndexField)
		{
			this.edgeLength = edgeLength;
			this.radius = radius;
			this.area = area;
			this.rotationAngle = rotationAngle;
			this.rowsCnt = rowsCnt;
			this.columnsCnt = columnsCnt;
			this.rowsSize = rowsSize;
			this.columnsSize = columnsSize;
			this.columnsIndex = columnsIndex;
			this.rowsIndex = rowsIndex;
			this.extent = extent;
			this.fishnetCell = fishnetCell;
			this.hexagon = hexagon;
			this.rowsSide = rowsSide;
			this.columnsSide = columnsSide;
			this.rowIndexField = rowIndexField;
			this.colIndexField = colIndexField;

			// Registering under the property names is what lets GetErrors and GetWarnings look up
			// messages with nameof(RowsIndexFieldName) and nameof(ColumnsIndexFieldName). It must
			// follow the field assignments, because the Param properties return those fields.
			this.RegisterParameter(nameof(this.RowsIndexFieldName), this.RowsIndexFieldNameParam);
			this.RegisterParameter(nameof(this.ColumnsIndexFieldName), this.ColumnsIndexFieldNameParam);

			// Edge length, radius and area reject negative input; the rotation angle view model on
			// the next lines is not given AllowNegativeValues = false.
			this.edgeLengthVM = new DistanceControlViewModel(this.edgeLength, null) { AllowNegativeValues = false };
			this.radiusVM = new DistanceControlViewModel(this.radius, null) { AllowNegativeValues = false };
			this.areaVM = new AreaControlViewModel(this.area, null) { AllowNegativeValues = false };
			this.cellRotationAngleVM = new DistanceControlViewModel(this.rotationAngle, null);

			// AddChildViewModel reads the public properties, which return the fields just
			// assigned, so each view model must be created before it is added.
			this.AddChildViewModel(this.EdgeLengthVM);
			this.AddChildViewModel(this.RadiusVM);
			this.AddChildViewModel(this.AreaVM);
			this.AddChildViewModel(this.CellRotationAngleVM);

			this.rowsCntVM = new DistanceControlViewModel(this.rowsCnt, null) { AllowNegativeValues = false };
			// Row size passes a predicate that accepts every input, where the row count passes
			// null; the column pair below follows the same pattern.
			this.rowsSizeVM = new DistanceControlViewModel(this.rowsSize, x => true) { AllowNegativeValues = false };
			this.rowsIndexVM = this.rowsIndex.CreateEnumValueControlViewModel();

			this.AddChildViewModel(this.RowsCntVM);
			this.AddChildViewModel(this.RowsSizeVM);
			this.AddChildViewModel(this.RowsIndexVM);

			this.colsCntVM = new DistanceControlViewModel(this.columnsCnt, null) { AllowNegativeValues = false };
			this.colsSizeVM = new DistanceControlViewModel(this.columnsSize, x => true) { AllowNegativeValues = false };
			this.colsIndexVM = this.columnsIndex.CreateEnumValueControlViewModel();

			this.AddChildViewModel(this.ColumnsCntVM);
			this.AddChildViewModel(this.ColumnsSizeVM);
			this.AddChildViewModel(this.ColumnsIndexVM);

			// Clearing an already empty name changes nothing and raises no notification, because
			// the setter returns early on an equal value.
			this.clearColumnsIndexFieldNameCommand = new RelayCommand(_ => this.ColumnsIndexFieldName = string.Empty);
			this.clearRowsIndexFieldNameCommand = new RelayCommand(_ => this.RowsIndexFieldName = string.Empty);

			// The shape can change through the parameter itself and not only through the
			// FishnetCellShape setter, so each validation re-raises the shape flags.
			this.fishnetCell.Validated += this.FishnetCellShapePageViewModel_Validated;

			// Runs last, once every field and child view model has been set.
			this.InitBindings();
		}

		/// <summary>
		/// Raised for every validation of the shape parameter, whatever its result; both flags are
		/// re-notified because both derive from the shape value.
		/// </summary>
		private void FishnetCellShapePageViewModel_Validated(IToolParameter parameter, IValidationResult validationResult)
		{
			this.NotifyPropertyChanged(nameof(this.IsRectangularCells));
			this.NotifyPropertyChanged(nameof(this.IsHexagonalCells));
		}

		public void Refresh()
		{
		}

		private async void extentParameter_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			await Task.CompletedTask;

			var propertyName = e.GetPropertyName();

			if (string.IsNullOrEmpty(propertyName))
				return;
		}

		/// <summary>
		/// Hexagonal cells need any one of edge length, radius or area to be above zero: for
		/// example, edge null, radius 0 and area 25 still give true. Rectangular cells need rows
		/// and columns each given by a positive count or a positive size; for example, rows count
		/// 10 with column count null and column size 0 gives false. Any other shape leaves result
		/// true, so base.Complete alone decides.
		/// </summary>
		public override bool Complete
		{
			get
			{
				var result = true;

				switch (this.fishnetCell.Value)
				{
					case FishnetCellShape.HEXAGONAL:
						{
							// HasValue is checked first so that a null value counts as missing and
							// does not throw on .Value.
							result = (this.edgeLength.Value.HasValue && this.edgeLength.Value.Value > 0);

							if (!result)
							{
								result = (this.radius.Value.HasValue && this.radius.Value.Value > 0);
							}

							if (!result)
							{
								result = (this.area.Value.HasValue && this.area.Value.Value > 0);
							}
							break;
						}
					case FishnetCellShape.RECTANGULAR:
						{
							// Number of rows or row size
							result = (this.rowsCnt.Value.HasValue && this.rowsCnt.Value.Value > 0) ||
								(this.rowsSize.Value.HasValue && this.rowsSize.Value.Value > 0);

							// Number of columns or column size
							result &= (this.columnsCnt.Value.HasValue && this.columnsCnt.Value.Value > 0) ||
								(this.columnsSize.Value.HasValue && this.columnsSize.Value.Value > 0);

							// Column index
							if (this.colIndexField.IsEnabled)
							{
								// An index field name counts only while its parameter is enabled;
								// a disabled one may stay empty without blocking completion.
								result &= !string.IsNullOrEmpty(this.colIndexField.Value);
							}

							// Rows index
							if (this.rowIndexField.IsEnabled)
							{
								result &= !string.IsNullOrEmpty(this.rowIndexField.Value);
							}
							break;
						}
				}

				// Both checks must pass; the base result covers whatever the base class tracks for
				// the parameters passed to it.
				return base.Complete && result;
			}
		}

		public override string Warning
		{
			get
			{
				// GetWarnings pads with nulls for disabled inputs; those and blank entries are
				// dropped, duplicates are removed, and the rest join one per line. With no
				// warnings the result is an empty string.
				return string.Join(Environment.NewLine,
					this.GetWarnings().Where(w => !string.IsNullOrWhiteSpace(w)).Distinct()).Trim();
			}
		}

		public override string Error
		{
			get
			{
				// Built the same way as Warning, from GetErrors.
				return string.Join(Environment.NewLine,
					this.GetErrors().Where(e => !string.IsNullOrWhiteSpace(e)).Distinct()).Trim();
			}
		}

		/// <summary>
		/// The IsDisposed check keeps the child view models from being disposed twice. base.Dispose
		/// is called in every case, and the parameters themselves are left alone.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (!this.IsDisposed)
			{
				if (disposing)
				{
					// Dispose managed resources here
					if (this.edgeLengthVM != null)
						this.edgeLengthVM.Dispose();

					if (this.radiusVM != null)
						this.radiusVM.Dispose();

					if (this.areaVM != null)
						this.areaVM.Dispose();

					if (this.cellRotationAngleVM != null)
						this.cellRotationAngleVM.Dispose();

					if (this.rowsCntVM != null)
						this.rowsCntVM.Dispose();

					if (this.rowsSizeVM != null)
						this.rowsSizeVM.Dispose();

					if (this.rowsIndexVM != null)
						this.rowsIndexVM.Dispose();

					if (this.colsCntVM != null)
						this.colsCntVM.Dispose();

					if (this.colsSizeVM != null)
						this.colsSizeVM.Dispose();

					if (this.colsIndexVM != null)
						this.colsIndexVM.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Hexagonal cells give a fixed four-entry array: null stands in for each disabled
		/// parameter, and rotation is always included. A shape that is neither hexagonal nor
		/// rectangular gives no errors. For rectangular cells, counts and sizes are gated by
		/// IsEnabled, the index type view models always contribute, and the name messages come from
		/// the base Messages store under the names registered in the constructor.
		/// </summary>
		private IEnumerable<string> GetErrors()
		{
			if (this.IsHexagonalCells)
			{
				return new[]
				{
					this.edgeLength.IsEnabled ? this.edgeLengthVM.Error : null,
					this.radius.IsEnabled ? this.radiusVM.Error : null,
					this.area.IsEnabled ? this.areaVM.Error : null,

					this.cellRotationAngleVM.Error
				};
			}

			// Reached only when the cells are not hexagonal.
			if (!this.IsRectangularCells)
				return Enumerable.Empty<string>();

			var errors = new List<string>();

			// Number of rows
			errors.Add(this.rowsCnt.IsEnabled ? this.rowsCntVM.Error : null);
			// Row size
			errors.Add(this.rowsSize.IsEnabled ? this.rowsSizeVM.Error : null);
			errors.Add(this.rowsIndexVM.Error);

			// Number of columns
			errors.Add(this.columnsCnt.IsEnabled ? this.colsCntVM.Error : null);
			// Column size
			errors.Add(this.columnsSize.IsEnabled ? this.colsSizeVM.Error : null);
			errors.Add(this.colsIndexVM.Error);

			if (this.rowIndexField.IsEnabled)
				errors.AddRange(this.Messages.GetErrors(nameof(this.RowsIndexFieldName)).Select(e => e.Message));

			if (this.colIndexField.IsEnabled)
				errors.AddRange(this.Messages.GetErrors(nameof(this.ColumnsIndexFieldName)).Select(e => e.Message));

			return errors;
		}

		/// <summary>
		/// Mirrors GetErrors entry for entry, reading Warning in place of Error and GetWarnings in
		/// place of GetErrors on Messages.
		/// </summary>
		private IEnumerable<string> GetWarnings()
		{
			if (this.IsHexagonalCells)
			{
				return new[]
				{
					this.edgeLength.IsEnabled ? this.edgeLengthVM.Warning : null,
					this.radius.IsEnabled ? this.radiusVM.Warning : null,
					this.area.IsEnabled ? this.areaVM.Warning : null,

					this.cellRotationAngleVM.Warning
				};
			}

			if (!this.IsRectangularCells)
				return Enumerable.Empty<string>();

			var warnings = new List<string>();

			// Number of rows
			warnings.Add(this.rowsCnt.IsEnabled ? this.rowsCntVM.Warning : null);
			// Row size
			warnings.Add(this.rowsSize.IsEnabled ? this.rowsSizeVM.Warning : null);
			warnings.Add(this.rowsIndexVM.Warning);

			// Number of columns
			warnings.Add(this.columnsCnt.IsEnabled ? this.colsCntVM.Warning : null);
			// Column size
			warnings.Add(this.columnsSize.IsEnabled ? this.colsSizeVM.Warning : null);
			warnings.Add(this.colsIndexVM.Warning);

			if (this.rowIndexField.IsEnabled)
				warnings.AddRange(this.Messages.GetWarnings(nameof(this.RowsIndexFieldName)).Select(w => w.Message));

			if (this.colIndexField.IsEnabled)
				warnings.AddRange(this.Messages.GetWarnings(nameof(this.ColumnsIndexFieldName)).Select(w => w.Message));

			return warnings;
		}

		public DistanceControlViewModel EdgeLengthVM
		{
			get { return this.edgeLengthVM; }
		}

		public DistanceControlViewModel RadiusVM
		{
			get { return this.radiusVM; }
		}

		public AreaControlViewModel AreaVM
		{
			get { return this.areaVM; }
		}

		public DistanceControlViewModel CellRotationAngleVM
		{
			get { return this.cellRotationAngleVM; }
		}

		public DistanceControlViewModel RowsCntVM
		{
			get { return this.rowsCntVM; }
		}

		public DistanceControlViewModel RowsSizeVM
		{
			get { return this.rowsSizeVM; }
		}

		public EnumValueControlViewModel<IndexType> RowsIndexVM
		{
			get { return this.rowsIndexVM; }
		}

		public DistanceControlViewModel ColumnsCntVM
		{
			get { return this.colsCntVM; }
		}

		public DistanceControlViewModel ColumnsSizeVM
		{
			get { return this.colsSizeVM; }
		}

		public EnumValueControlViewModel<IndexType> ColumnsIndexVM
		{
			get { return this.colsIndexVM; }
		}

		public ICommand ClearColumnsIndexFieldNameCommand
		{
			get { return this.clearColumnsIndexFieldNameCommand; }
		}

		public ICommand ClearRowsIndexFieldNameCommand
		{
			get { return this.clearRowsIndexFieldNameCommand; }
		}

		public FishnetCellShape FishnetCellShape
		{
			get
			{
				return this.fishnetCell.Value;
			}
			// The getter reads the parameter directly, so the value lives only there. The shape
			// flags are notified here because they are computed from it.
			set
			{
				this.NotifyPropertyChanging(nameof(this.FishnetCellShape));
				this.fishnetCell.Value = value;
				this.NotifyPropertyChanged(nameof(this.FishnetCellShape));
				this.NotifyPropertyChanged(nameof(this.IsRectangularCells));
				this.NotifyPropertyChanged(nameof(this.IsHexagonalCells));
			}
		}

		public bool IsHexagonalCells
		{
			get
			{
				return this.FishnetCellShape == FishnetCellShape.HEXAGONAL;
			}
		}

		public bool IsRectangularCells
		{
			get
			{
				return this.FishnetCellShape == FishnetCellShape.RECTANGULAR;
			}
		}

		public string HexagonParameterTitle
		{
			get { return this.hexagon.DisplayName(); }
		}

		public HexagonParameter HexagonParameter
		{
			get { return this.hexagon.Value; }
			set
			{
				this.NotifyPropertyChanging(nameof(this.HexagonParameter));
				this.hexagon.Value = value;
				this.NotifyPropertyChanged(nameof(this.HexagonParameter));
			}
		}

		/// <summary>
		/// Each read calls Items() again instead of caching the list.
		/// </summary>
		public IEnumerable<EnumUIItem<IndexType>> IndexTypes
		{
			get { return EnumUIItem<IndexType>.Items(); }
		}

		/// <summary>
		/// False when no extent is set or when the extent's spatial reference is geographic; both
		/// conditions are checked in that order, so SpatialReference is only read for a non-empty
		/// extent.
		/// </summary>
		public bool IsAreaVisible
		{
			get
			{
				return !this.extent.IsNullOrEmpty() &&
					!this.extent.ExtentValue.SpatialReference.IsGeographic;
			}
		}

		public string RowsParameterTitle
		{
			get { return this.rowsSide.DisplayName(); }
		}

		public RectangleSideParameter RowsParameter
		{
			get { return this.rowsSide.Value; }
			set
			{
				this.NotifyPropertyChanging(nameof(this.RowsParameter));
				this.rowsSide.Value = value;
				this.NotifyPropertyChanged(nameof(this.RowsParameter));
			}
		}

		public string RowsIndexTypeTitle
		{
			get { return this.rowsIndex.DisplayName(); }
		}

		public string RowsCountTitle
		{
			get { return this.rowsCnt.DisplayName(); }
		}

		public string RowsSizeTitle
		{
			get { return this.rowsSize.DisplayName(); }
		}

		public IndexType RowsIndexType
		{
			get { return this.rowsIndex.Value; }
			// With index type None the name field is disabled, so the enabled flag and the name
			// are re-notified together. Complete and GetErrors check rowIndexField.IsEnabled
			// instead, a separate flag on the parameter.
			set
			{
				this.NotifyPropertyChanging(nameof(this.RowsIndexType));
				this.rowsIndex.Value = value;
				this.NotifyPropertyChanged(nameof(this.RowsIndexType));
				this.NotifyPropertyChanged(nameof(this.RowsIndexFieldName));
				this.NotifyPropertyChanged(nameof(this.RowsIndexFieldNameEnabled));
			}
		}

		public bool RowsIndexFieldNameEnabled
		{
			get { return this.RowsIndexType != IndexType.None; }
		}

		public string RowsIndexFieldNameTitle
		{
			get { return this.rowIndexField.DisplayName(); }
		}

		public string RowsIndexFieldNameDescription
		{
			get { return this.rowIndexField.Description(); }
		}

		public string RowsIndexFieldNameTooltip
		{
			get { return this.rowIndexField.Tooltip(); }
		}

		public string RowsIndexFieldName
		{
			get { return this.rowIndexField.Value; }
			// The equality check skips the notifications when the value is unchanged, for example
			// when the clear command runs on an empty name.
			set
			{
				if (this.rowIndexField.Value == value)
					return;

				this.NotifyPropertyChanging(nameof(this.RowsIndexFieldName));
				this.rowIndexField.Value = value;
				this.NotifyPropertyChanged(nameof(this.RowsIndexFieldName));
			}
		}

		public string ColumnsParameterTitle
		{
			get { return this.columnsSide.DisplayName(); }
		}

		public RectangleSideParameter ColumnsParameter
		{
			get { return this.columnsSide.Value; }
			set
			{
				this.NotifyPropertyChanging(nameof(this.ColumnsParameter));
				this.columnsSide.Value = value;
				this.NotifyPropertyChanged(nameof(this.ColumnsParameter));
			}
		}

		public string ColumnsCountTitle
		{
			get { return this.columnsCnt.DisplayName(); }
		}

		public string ColumnsSizeTitle
		{
			get { return this.columnsSize.DisplayName(); }
		}

		public string ColumnsIndexTypeTitle
		{
			get { return this.columnsIndex.DisplayName(); }
		}

		public IndexType ColumnsIndexType
		{
			get { return this.columnsIndex.Value; }
			// Same pattern as RowsIndexType: the name and its enabled flag are re-notified because
			// the enabled flag is computed from the index type.
			set
			{
				this.NotifyPropertyChanging(nameof(this.ColumnsIndexType));
				this.columnsIndex.Value = value;

				this.NotifyPropertyChanged(nameof(this.ColumnsIndexType));
				this.NotifyPropertyChanged(nameof(this.ColumnsIndexFieldName));
				this.NotifyPropertyChanged(nameof(this.ColumnsIndexFieldNameEnabled));
			}
		}

		public bool ColumnsIndexFieldNameEnabled
		{
			get { return this.ColumnsIndexType != IndexType.None; }
		}

		public string ColumnsIndexFieldNameTitle
		{
			get { return this.colIndexField.DisplayName(); }
		}

		public string ColumnsIndexFieldNameDescription
		{
			get { return this.colIndexField.Description(); }
		}

		public string ColumnsIndexFieldNameTooltip
		{
			get { return this.colIndexField.Tooltip(); }
		}

		public string ColumnsIndexFieldName
		{
			get { return this.colIndexField.Value; }
			set
			{
				// Same guard as RowsIndexFieldName, written as a wrapping if.
				if (this.colIndexField.Value != value)
				{
					this.NotifyPropertyChanging(nameof(this.ColumnsIndexFieldName));
					this.colIndexField.Value = value;
					this.NotifyPropertyChanged(nameof(this.ColumnsIndexFieldName));
				}
			}
		}

		private ExtentParameter ExtentParam
		{
			get { return this.extent; }
		}

		private EnumValueParameter<FishnetCellShape> FishnetCellShapeParam
		{
			get { return this.fishnetCell; }
		}

		private EnumValueParameter<HexagonParameter> HexagonParameterParam
		{
			get { return this.hexagon; }
		}

		private LengthValueParameter EdgeLengthParam
		{
			get { return this.edgeLength; }
		}

		private LengthValueParameter RadiusParam
		{
			get { return this.radius; }
		}

		private AreaParameter AreaParam
		{
			get { return this.area; }
		}

		private DoubleValueParameter CellRotationAngleParam
		{
			get { return this.rotationAngle; }
		}

		private EnumValueParameter<RectangleSideParameter> RowsParameterParam
		{
			get { return this.rowsSide; }
		}

		private EnumValueParameter<RectangleSideParameter> ColumnsParameterParam
		{
			get { return this.columnsSide; }
		}

		private IntValueParameter RowsCntParam
		{
			get { return this.rowsCnt; }
		}

		private LengthValueParameter RowsSizeParam
		{
			get { return this.rowsSize; }
		}

		private EnumValueParameter<IndexType> RowsIndexParam
		{
			get { return this.rowsIndex; }
		}

		/// <summary>
		/// Read by the constructor to register this parameter under the RowsIndexFieldName property
		/// name.
		/// </summary>
		private StringValueParameter RowsIndexFieldNameParam
		{
			get { return this.rowIndexField; }
		}

		private IntValueParameter ColumnsCntParam
		{
			get { return this.columnsCnt; }
		}

		private LengthValueParameter ColumnsSizeParam
		{
			get { return this.columnsSize; }
		}

		private EnumValueParameter<IndexType> ColumnsIndexParam
		{
			get { return this.columnsIndex; }
		}

		/// <summary>
		/// Read by the constructor to register this parameter under the ColumnsIndexFieldName
		/// property name.
		/// </summary>
		private StringValueParameter ColumnsIndexFieldNameParam
		{
			get { return this.colIndexField; }
		}
	}
}
