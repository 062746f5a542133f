/*
 * Presents the cell-shape page of a fishnet tool as a bindable view model over parameter objects
 * passed in from outside. The constructor stores each parameter, registers validation for the two
 * index field names, and builds ten selector view models that are all added as sub-pages. Most
 * public properties read or write a parameter's Value or show its display text. Setters raise
 * change notifications for the properties that depend on them. Complete, Error and Warning are
 * worked out on each read from the current cell shape, so only the inputs for that shape are
 * checked.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.UI.Common;
using SoldeVik.TelroDor.UI.ViewModels;
using RelayCommand = SoldeVik.TelroDor.Internal.RelayCommand2;

namespace SoldeVik.TelroDor.UI.Tools.CreateFishnet
{
    /// <summary>
    /// The parameter objects hold all the state here; this class keeps no values of its own apart
    /// from the child view models and the two commands.
    /// </summary>
    public sealed class FishnetCellShapeViewModel : ParameterPageViewModel
    {
        /// <summary>
        /// Only the shape and the two index field parameters go to the base page; the others are
        /// kept in private properties and reach the page's checks through the sub-page view models
        /// built below.
        /// </summary>
        public FishnetCellShapeViewModel(
            LinearUnitParameter edgeLength,
            LinearUnitParameter radius,
            NumericParameter area,
            DoubleValueParameter rotationAngle,
            IntValueParameter rowsCnt,
            IntValueParameter columnsCnt,
            LinearUnitParameter rowsSize,
            LinearUnitParameter columnsSize,
            EnumValueParameter<IndexType> columnsIndex,
            EnumValueParameter<IndexType> rowsIndex,
            EnvelopeParameter extent,
            EnumValueParameter<FishnetCellShape> fishnetCell,
            EnumValueParameter<HexagonParameter> hexagon,
            EnumValueParameter<RectangleSideParameter> rowsSide,
            EnumValueParameter<RectangleSideParameter> columnsSide,
            FieldParameter rowIndexField,
            FieldParameter colIndexField) :
            base(new IParameter[] { fishnetCell, rowIndexField, colIndexField })
        {
            EdgeLengthParam = edgeLength;
            RadiusParam = radius;
            AreaParam = area;
            CellRotationAngleParam = rotationAngle;
            RowsCntParam = rowsCnt;
            ColumnsCntParam = columnsCnt;
            RowsSizeParam = rowsSize;
            ColumnsSizeParam = columnsSize;
            ColumnsIndexParam = columnsIndex;
            RowsIndexParam = rowsIndex;
            ExtentParam = extent;
            FishnetCellShapeParam = fishnetCell;
            HexagonParameterParam = hexagon;
            RowsParameterParam = rowsSide;
            ColumnsParameterParam = columnsSide;
            RowsIndexFieldNameParam = rowIndexField;
            ColumnsIndexFieldNameParam = colIndexField;

            // Validation is keyed by property name, so GetErrors and GetWarnings can look up these
            // messages with the same nameof keys.
            AddValidation(nameof(RowsIndexFieldName), RowsIndexFieldNameParam);
            AddValidation(nameof(ColumnsIndexFieldName), ColumnsIndexFieldNameParam);

            // AllowEmpty is set to false on the edge, radius, count and size selectors; the area
            // and rotation-angle selectors are built without it.
            EdgeLengthVM = new DistanceSelectorViewModel(EdgeLengthParam) { AllowEmpty = false };
            AddSubPage(EdgeLengthVM);

            RadiusVM = new DistanceSelectorViewModel(RadiusParam) { AllowEmpty = false };
            AddSubPage(RadiusVM);

            // The area selector is built with null as its second argument.
            AreaVM = new AreaSelectorViewModel(AreaParam, null);
            AddSubPage(AreaVM);

            CellRotationAngleVM = new DistanceSelectorViewModel(CellRotationAngleParam);
            AddSubPage(CellRotationAngleVM);

            RowsCntVM = new DistanceSelectorViewModel(RowsCntParam) { AllowEmpty = false };
            AddSubPage(RowsCntVM);

            RowsSizeVM = new DistanceSelectorViewModel(RowsSizeParam) { AllowEmpty = false };
            AddSubPage(RowsSizeVM);

            RowsIndexVM = new EnumSelectorViewModel<IndexType>(RowsIndexParam);
            AddSubPage(RowsIndexVM);

            ColumnsCntVM = new DistanceSelectorViewModel(ColumnsCntParam) { AllowEmpty = false };
            AddSubPage(ColumnsCntVM);

            ColumnsSizeVM = new DistanceSelectorViewModel(ColumnsSizeParam) { AllowEmpty = false };
            AddSubPage(ColumnsSizeVM);

            ColumnsIndexVM = new EnumSelectorViewModel<IndexType>(ColumnsIndexParam);
            AddSubPage(ColumnsIndexVM);

            // Both clear commands go through the field-name property setters rather than the
            // parameters, so the equality check and change notifications still apply.
            ClearColumnsIndexFieldNameCommand = new RelayCommand(_ => ColumnsIndexFieldName = string.Empty);
            ClearRowsIndexFieldNameCommand = new RelayCommand(_ => RowsIndexFieldName = string.Empty);

        }

        /// <summary>
        /// Whatever parameter was validated and whatever the result, Complete and Warning are
        /// raised again so bound controls query them afresh; the arguments are not read.
        /// </summary>
        protected override void OnParameterValidated(IParameter parameter, IMessageLog validationResult)
        {
            OnPropertyChanged(nameof(Complete));
            OnPropertyChanged(nameof(Warning));
        }

        public void Refresh()
        {

        }

        /// <summary>
        /// Requirements depend on the chosen shape, and HasErrors is always applied last. For
        /// hexagonal cells, any positive edge length, radius or area is enough. For rectangular
        /// cells, each axis needs a positive count or size: rows count 0 with rows size 10, plus
        /// columns count 5, passes. Any other shape value skips the switch, so only HasErrors
        /// decides.
        /// </summary>
        public override bool Complete
        {
            get
            {
                bool complete = true;

                FishnetCellShape shape = FishnetCellShapeParam.Value;
                switch (shape)
                {
                    case FishnetCellShape.HEXAGONAL:
                        complete = EdgeLengthParam.Value > 0 ||
                                   RadiusParam.Value > 0 ||
                                   AreaParam.Value > 0;
                        break;
                    case FishnetCellShape.RECTANGULAR:
                        complete = (RowsCntParam.Value > 0 || RowsSizeParam.Value > 0) &&
                                   (ColumnsCntParam.Value > 0 || ColumnsSizeParam.Value > 0);
                        // A field name is checked only when its parameter is not IsEmpty2; a
                        // non-empty parameter holding only whitespace makes the page incomplete.
                        if (!ColumnsIndexFieldNameParam.IsEmpty2)
                        {
                            complete &= !string.IsNullOrWhiteSpace(ColumnsIndexFieldNameParam.Value);
                        }

                        if (!RowsIndexFieldNameParam.IsEmpty2)
                        {
                            complete &= !string.IsNullOrWhiteSpace(RowsIndexFieldNameParam.Value);
                        }
                        break;
                }

                // Even when every value above is present, any registered error makes the page
                // incomplete.
                complete &= !HasErrors;
                return complete;
            }
        }

        /// <summary>
        /// Collects the warnings for the current shape, drops null and empty entries, and removes
        /// duplicates before joining them with newlines. For example, {"a", null, "a", "b"} becomes
        /// "a" and "b" on two lines. If nothing remains, the result is an empty string.
        /// </summary>
        public override string Warning
        {
            get
            {
                string message = "";
                IEnumerable<string> warnings = GetWarnings();
                warnings = warnings.Where(w => !string.IsNullOrEmpty(w)).Distinct();
                return message + string.Join(System.Environment.NewLine, warnings);
            }
        }

        /// <summary>
        /// Built the same way as Warning, but from GetErrors: nulls and empties are dropped,
        /// duplicates removed, and the rest joined with newlines.
        /// </summary>
        public override string Error
        {
            get
            {
                string message = "";
                IEnumerable<string> errors = GetErrors();
                errors = errors.Where(e => !string.IsNullOrEmpty(e)).Distinct();
                return message + string.Join(System.Environment.NewLine, errors);
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// A size or count selector's error is included only when its parameter is not IsEmpty2, so
        /// an unused alternative does not report. The rotation-angle and index-type selectors
        /// always contribute. Null placeholders are left in and filtered out by Error.
        /// </summary>
        private IEnumerable<string> GetErrors()
        {
            if (IsHexagonalCells)
            {
                return new[]
                       {
                           !EdgeLengthParam.IsEmpty2 ? EdgeLengthVM.Error : null,
                           !RadiusParam.IsEmpty2 ? RadiusVM.Error : null,
                           !AreaParam.IsEmpty2 ? AreaVM.Error : null,
                           CellRotationAngleVM.Error
                       };
            }

            if (IsRectangularCells)
            {
                List<string> errors = new List<string>
                                      {
                                          !RowsCntParam.IsEmpty2 ? RowsCntVM.Error : null,
                                          !RowsSizeParam.IsEmpty2 ? RowsSizeVM.Error : null,
                                          RowsIndexVM.Error,
                                          !ColumnsCntParam.IsEmpty2 ? ColumnsCntVM.Error : null,
                                          !ColumnsSizeParam.IsEmpty2 ? ColumnsSizeVM.Error : null,
                                          ColumnsIndexVM.Error
                                      };
                // Field-name errors come from the base Messages, under the property names
                // registered in the constructor, and only when that field parameter is not
                // IsEmpty2.
                if (!RowsIndexFieldNameParam.IsEmpty2)
                    errors.AddRange(Messages.GetErrors(nameof(RowsIndexFieldName)).Select(e => e.Message));
                if (!ColumnsIndexFieldNameParam.IsEmpty2)
                    errors.AddRange(Messages.GetErrors(nameof(ColumnsIndexFieldName)).Select(e => e.Message));
                return errors;
            }

            // Neither shape is selected, so there is nothing to report.
            return Enumerable.Empty<string>();
        }

        /// <summary>
        /// Follows the same rules as GetErrors, reading each selector's Warning and the Messages
        /// warnings for the two field names.
        /// </summary>
        private IEnumerable<string> GetWarnings()
        {
            if (IsHexagonalCells)
            {
                return new[]
                       {
                           !EdgeLengthParam.IsEmpty2 ? EdgeLengthVM.Warning : null,
                           !RadiusParam.IsEmpty2 ? RadiusVM.Warning : null,
                           !AreaParam.IsEmpty2 ? AreaVM.Warning : null,
                           CellRotationAngleVM.Warning
                       };
            }

            if (IsRectangularCells)
            {
                List<string> warnings = new List<string>
                                        {
                                            !RowsCntParam.IsEmpty2 ? RowsCntVM.Warning : null,
                                            !RowsSizeParam.IsEmpty2 ? RowsSizeVM.Warning : null,
                                            RowsIndexVM.Warning,
                                            !ColumnsCntParam.IsEmpty2 ? ColumnsCntVM.Warning : null,
                                            !ColumnsSizeParam.IsEmpty2 ? ColumnsSizeVM.Warning : null,
                                            ColumnsIndexVM.Warning
                                        };

                if (!RowsIndexFieldNameParam.IsEmpty2)
                    warnings.AddRange(Messages.GetWarnings(nameof(RowsIndexFieldName)).Select(w => w.Message));
                if (!ColumnsIndexFieldNameParam.IsEmpty2)
                    warnings.AddRange(Messages.GetWarnings(nameof(ColumnsIndexFieldName)).Select(w => w.Message));
                return warnings;
            }

            return Enumerable.Empty<string>();
        }

        public DistanceSelectorViewModel EdgeLengthVM { get; }

        public DistanceSelectorViewModel RadiusVM { get; }

        public AreaSelectorViewModel AreaVM { get; }
        public DistanceSelectorViewModel CellRotationAngleVM { get; }

        public DistanceSelectorViewModel RowsCntVM { get; }

        public DistanceSelectorViewModel RowsSizeVM { get; }

        public EnumSelectorViewModel<IndexType> RowsIndexVM { get; }

        public DistanceSelectorViewModel ColumnsCntVM { get; }

        public DistanceSelectorViewModel ColumnsSizeVM { get; }

        public EnumSelectorViewModel<IndexType> ColumnsIndexVM { get; }

        public ICommand ClearColumnsIndexFieldNameCommand { get; }

        public ICommand ClearRowsIndexFieldNameCommand { get; }

        /// <summary>
        /// The setter also raises IsHexagonalCells and IsRectangularCells, because both are derived
        /// from this value and bindings would not otherwise learn that they changed.
        /// </summary>
        public FishnetCellShape FishnetCellShape
        {
            get => FishnetCellShapeParam.Value;
            set
            {
                OnPropertyChanging(nameof(FishnetCellShape));
                FishnetCellShapeParam.Value = value;
                OnPropertyChanged(nameof(FishnetCellShape));
                OnPropertyChanged(nameof(IsHexagonalCells));
                OnPropertyChanged(nameof(IsRectangularCells));
            }
        }

        public bool IsHexagonalCells => FishnetCellShape == FishnetCellShape.HEXAGONAL;

        public bool IsRectangularCells => FishnetCellShape == FishnetCellShape.RECTANGULAR;

        public string HexagonParameterTitle => HexagonParameterParam.DisplayName;

        /// <summary>
        /// Writes straight through to the hexagon parameter; only this property's own change is
        /// raised.
        /// </summary>
        public HexagonParameter HexagonParameter
        {
            get => HexagonParameterParam.Value;
            set
            {
                OnPropertyChanging(nameof(HexagonParameter));
                HexagonParameterParam.Value = value;
                OnPropertyChanged(nameof(HexagonParameter));
            }
        }

        /// <summary>
        /// Items for the index-type choosers come from EnumUIItem.Wrap, called on every read.
        /// </summary>
        public IEnumerable<EnumUIItem<IndexType>> IndexTypes => EnumUIItem<IndexType>.Wrap(null);

        /// <summary>
        /// IsEmpty2 is tested first, so the &amp;&amp; short-circuits and the extent's spatial
        /// reference is read only when an extent is set. With no extent, or a geographic spatial
        /// reference, the result is false.
        /// </summary>
        public bool IsAreaVisible => !ExtentParam.IsEmpty2 && !ExtentParam.Extent.SpatialRef.IsGeographic;

        public string RowsParameterTitle => RowsParameterParam.DisplayName;

        /// <summary>
        /// Writes through to the rows side parameter and raises only its own change.
        /// </summary>
        public RectangleSideParameter RowsParameter
        {
            get => RowsParameterParam.Value;
            set
            {
                OnPropertyChanging(nameof(RowsParameter));
                RowsParameterParam.Value = value;
                OnPropertyChanged(nameof(RowsParameter));
            }
        }

        public string RowsIndexTypeTitle => RowsIndexParam.DisplayName;

        public string RowsCountTitle => RowsCntParam.DisplayName;

        public string RowsSizeTitle => RowsSizeParam.DisplayName;

        /// <summary>
        /// Changing the index type also changes whether the field name can be edited and may change
        /// completeness, so both are raised after the write.
        /// </summary>
        public IndexType RowsIndexType
        {
            get => RowsIndexParam.Value;
            set
            {
                OnPropertyChanging(nameof(RowsIndexType));
                RowsIndexParam.Value = value;
                OnPropertyChanged(nameof(RowsIndexType));
                OnPropertyChanged(nameof(RowsIndexFieldNameEnabled));
                OnPropertyChanged(nameof(Complete));
            }
        }

        /// <summary>
        /// Field-name entry is turned on for every index type except NO_INDEX.
        /// </summary>
        public bool RowsIndexFieldNameEnabled => RowsIndexType != IndexType.NO_INDEX;

        public string RowsIndexFieldNameTitle => RowsIndexFieldNameParam.DisplayName;

        public string RowsIndexFieldNameDescription => RowsIndexFieldNameParam.Description;

        public string RowsIndexFieldNameTooltip => RowsIndexFieldNameParam.Tooltip;

        /// <summary>
        /// The setter uses object.Equals, which accepts null on either side. Assigning the current
        /// value does nothing, so no change notification is raised.
        /// </summary>
        public string RowsIndexFieldName
        {
            get => RowsIndexFieldNameParam.Value;
            set
            {
                if (!Equals(RowsIndexFieldNameParam.Value, value))
                {
                    OnPropertyChanging(nameof(RowsIndexFieldName));
                    RowsIndexFieldNameParam.Value = value;
                    OnPropertyChanged(nameof(RowsIndexFieldName));
                }
            }
        }

        public string ColumnsParameterTitle => ColumnsParameterParam.DisplayName;

        /// <summary>
        /// Writes through to the columns side parameter and raises only its own change, the same as
        /// RowsParameter.
        /// </summary>
        public RectangleSideParameter ColumnsParameter
        {
            get => ColumnsParameterParam.Value;
            set
            {
                OnPropertyChanging(nameof(ColumnsParameter));
                ColumnsParameterParam.Value = value;
                OnPropertyChanged(nameof(ColumnsParameter));
            }
        }

        public string ColumnsCountTitle => ColumnsCntParam.DisplayName;

        public string ColumnsSizeTitle => ColumnsSizeParam.DisplayName;

        public string ColumnsIndexTypeTitle => ColumnsIndexParam.DisplayName;

        /// <summary>
        /// Same as RowsIndexType: after the write, the field-name enabled state and Complete are
        /// raised as well.
        /// </summary>
        public IndexType ColumnsIndexType
        {
            get => ColumnsIndexParam.Value;
            set
            {
                OnPropertyChanging(nameof(ColumnsIndexType));
                ColumnsIndexParam.Value = value;
                OnPropertyChanged(nameof(ColumnsIndexType));
                OnPropertyChanged(nameof(ColumnsIndexFieldNameEnabled));
                OnPropertyChanged(nameof(Complete));
            }
        }

        /// <summary>
        /// Field-name entry is turned on for every index type except NO_INDEX, the same as for
        /// rows.
        /// </summary>
        public bool ColumnsIndexFieldNameEnabled => ColumnsIndexType != IndexType.NO_INDEX;

        public string ColumnsIndexFieldNameTitle => ColumnsIndexFieldNameParam.DisplayName;

        public string ColumnsIndexFieldNameDescription => ColumnsIndexFieldNameParam.Description;

        public string ColumnsIndexFieldNameTooltip => ColumnsIndexFieldNameParam.Tooltip;

        /// <summary>
        /// Same guard as RowsIndexFieldName: an unchanged value, null included, is not written and
        /// raises no notification.
        /// </summary>
        public string ColumnsIndexFieldName
        {
            get => ColumnsIndexFieldNameParam.Value;
            set
            {
                if (!Equals(ColumnsIndexFieldNameParam.Value, value))
                {
                    OnPropertyChanging(nameof(ColumnsIndexFieldName));
                    ColumnsIndexFieldNameParam.Value = value;
                    OnPropertyChanged(nameof(ColumnsIndexFieldName));
                }
            }
        }

        /// <summary>
        /// Setting the extent does not raise IsAreaVisible here, so that property reflects the
        /// extent only when it is read.
        /// </summary>
        private EnvelopeParameter ExtentParam { get; }

        /// <summary>
        /// The shape parameter is also given to the base page, and its value picks which branch
        /// Complete, GetErrors and GetWarnings take.
        /// </summary>
        private EnumValueParameter<FishnetCellShape> FishnetCellShapeParam { get; }

        private EnumValueParameter<HexagonParameter> HexagonParameterParam { get; }

        private LinearUnitParameter EdgeLengthParam { get; }

        private LinearUnitParameter RadiusParam { get; }

        private NumericParameter AreaParam { get; }

        private DoubleValueParameter CellRotationAngleParam { get; }

        private EnumValueParameter<RectangleSideParameter> RowsParameterParam { get; }

        private EnumValueParameter<RectangleSideParameter> ColumnsParameterParam { get; }

        private IntValueParameter RowsCntParam { get; }

        private LinearUnitParameter RowsSizeParam { get; }

        private EnumValueParameter<IndexType> RowsIndexParam { get; }

        /// <summary>
        /// Given to the base page and validated under the RowsIndexFieldName key; its IsEmpty2
        /// state decides whether the name is required and whether its messages are reported.
        /// </summary>
        private FieldParameter RowsIndexFieldNameParam { get; }

        private IntValueParameter ColumnsCntParam { get; }

        private LinearUnitParameter ColumnsSizeParam { get; }

        private EnumValueParameter<IndexType> ColumnsIndexParam { get; }

        /// <summary>
        /// Given to the base page and validated under the ColumnsIndexFieldName key; it follows the
        /// same IsEmpty2 rules as the rows field parameter.
        /// </summary>
        private FieldParameter ColumnsIndexFieldNameParam { get; }
    }
}
