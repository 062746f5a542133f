/*
 * Keeps the editable list of field descriptors for a table schema and shows it through a filtered
 * collection view. Initialize clears the list, loads the source fields, inserts each incoming
 * field at its computed position, then refreshes the view, revalidates and reorders it. The view's
 * filter needs two checks to pass: the field's type category must be in the current flag set, and
 * the text filter must match the field's name or alias, ignoring case. Changing the flags, the
 * text or the view style refreshes the view. Assigning a new WorkspaceHelper reruns validation,
 * the available field types and the ordering.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using GongSolutions.Wpf.DragDrop;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Tools.ModifyTable;
using SoldeVik.TelroDor.UI.ViewModels.ModifyTable;
using System.Linq;
using System.Windows.Data;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public sealed partial class SchemaDefinitionViewModel : BaseValidationViewModel, IDisposable, IDropTarget, IFieldHelper
    {
        public event EventHandler<ViewStyle> ViewStyleChanged;

        /// <summary>
        /// The explicit add/remove accessors store subscribers in this private delegate, so the
        /// class raises SchemaChanged by invoking schemaChangedHandler.
        /// </summary>
        private EventHandler<SchemaChangedEventArgs> schemaChangedHandler;
        public event EventHandler<SchemaChangedEventArgs> SchemaChanged
        {
            add => schemaChangedHandler += value;
            remove => schemaChangedHandler -= value;
        }

        public SchemaDefinitionViewModel(IMapHolder mapSource)
        {
            MapSource = mapSource;
            _fields = new ObservableCollection<FieldDescriptorViewModel>();
            _sourceFields = new List<FieldDescriptorViewModel>();
            _fields.CollectionChanged += FieldsCollectionChangedHandler;
            // GetDefaultView returns the shared default view of _fields. Setting its Filter here
            // means every binding to that view sees only the fields FilterField accepts.
            Fields = CollectionViewSource.GetDefaultView(_fields);
            Fields.Filter = FilterField;
            // The flag set starts at All, so no field is hidden until a Show* property clears a
            // category.
            _filterType = FieldFilterType.All;
            _viewStyle = ViewStyle.Detailed;
            CanUseGeometryField = true;
            DefaultFieldName = "Field";
            DefaultFieldType = FieldType.String;
            ClipboardFieldsFormatName = typeof(DatasetDescriptor).FullName;
            // These are the field properties that validation checks on each field.
            _props2validate = new[] { FieldPropertyType.Name, FieldPropertyType.Type, FieldPropertyType.SourceField, FieldPropertyType.Precision, FieldPropertyType.Length };
        }

        internal IMapHolder MapSource { get; }

        /// <summary>The tool whose statistics count the schema's edits.</summary>
        public string ToolName { get; set; }

        public FieldDescriptorViewModel SelectedField
        {
            get => _selectedField;
            set => SetProperty(ref _selectedField, value);
        }

        public string OwnerTitle 
        { 
            get => _ownerTitle;
            set => SetProperty(ref _ownerTitle, value);
        }

        internal bool CanUseGeometryField { get; set; }

        public ViewStyle ViewStyle
        {
            get => _viewStyle;
            set
            {
                // SetProperty returns false when the value is unchanged, so that case skips both
                // the refresh and the ViewStyleChanged event.
                if (!SetProperty(ref _viewStyle, value)) return;
                Fields.Refresh();
                ViewStyleChanged?.Invoke(this, _viewStyle);
            }
        }

        public ObservableCollection<FieldDescriptorViewModel> FieldsCollection => _fields;
        public ICollectionView Fields { get; }

        internal TableSchema WorkspaceHelper
        {
            get => _workspaceHelper;
            set
            {
                // The check compares references, so assigning the same helper again skips the
                // revalidation. The steps run in order: validate, then refresh the field types,
                // then move OID and Geometry to the front.
                if (_workspaceHelper == value) return;
                _workspaceHelper = value;
                ValidateFields(_fields);
                RefreshAvailableFieldTypes();
                SortRequested(_fields);
            }
        }

        private string _textFilter;
        public string TextFilter
        {
            get => _textFilter;
            set
            {
                // The value is trimmed before the comparison, so "  road " and "road" count as the
                // same filter. A change in case alone does no refresh either, because matching
                // ignores case anyway.
                if (value != null) value = value.Trim();
                if (string.Equals(_textFilter, value, StringComparison.OrdinalIgnoreCase)) return;
                OnPropertyChanging();
                _textFilter = value;
                OnPropertyChanged();
                Fields.Refresh();
            }
        }

        private FieldFilterType _filterType;
        public bool ShowNumericFields
        {
            get => _filterType.HasFlag(FieldFilterType.Numeric);
            set
            {
                // Assigning the current value raises no property-change notifications and does no
                // refresh.
                if (ShowNumericFields == value) return;
                ApplyFilter(FieldFilterType.Numeric, value, nameof(ShowNumericFields));
            }
        }
        public bool ShowDateFields
        {
            get => _filterType.HasFlag(FieldFilterType.Date);
            set
            {
                if (ShowDateFields == value) return;
                ApplyFilter(FieldFilterType.Date, value, nameof(ShowDateFields));
            }
        }
        public bool ShowTextFields
        {
            get => _filterType.HasFlag(FieldFilterType.Text);
            set
            {
                if (ShowTextFields == value) return;
                ApplyFilter(FieldFilterType.Text, value, nameof(ShowTextFields));
            }
        }
        public bool ShowOtherFields
        {
            get => _filterType.HasFlag(FieldFilterType.Other);
            set
            {
                if(ShowOtherFields == value) return;
                ApplyFilter(FieldFilterType.Other, value, nameof(ShowOtherFields));
            }
        }

        /// <summary>
        /// The category flag is added or removed without touching the other flags. For example,
        /// with Numeric|Text set, clearing Text leaves Numeric, and only numeric fields stay
        /// visible.
        /// </summary>
        private void ApplyFilter(FieldFilterType filter, bool addToFilter, string propertyName)
        {
            OnPropertyChanging(propertyName);
            if (addToFilter)
                _filterType |= filter;
            else
                _filterType &= ~filter;
            OnPropertyChanged(propertyName);
            Fields.Refresh();
        }

        private bool FilterField(object item)
        {

            // When every category is cleared, the view hides all fields, whatever the text filter
            // holds.
            if (_filterType == FieldFilterType.None) return false;

            if (!(item is FieldDescriptorViewModel field)) return false;

            var fieldType = field.Model.Type;
            FieldFilterType filterTypeToCheck;
            // Each FieldType maps to exactly one category. Types not listed here, such as OID and
            // Geometry, fall into Other.
            switch (fieldType)
            {
                case FieldType.SmallInteger:
                case FieldType.Integer:
                case FieldType.Single:
                case FieldType.Double:
                case FieldType.BigInteger:
                    filterTypeToCheck = FieldFilterType.Numeric;
                    break;
                case FieldType.String:
                    filterTypeToCheck = FieldFilterType.Text;
                    break;
                case FieldType.Date:
                case FieldType.DateOnly:
                case FieldType.TimeOnly:
                case FieldType.TimestampOffset:
                    filterTypeToCheck = FieldFilterType.Date;
                    break;
                default:
                    filterTypeToCheck = FieldFilterType.Other;
                    break;
            }
            if (!_filterType.HasFlag(filterTypeToCheck)) return false;

            // A null or empty text filter leaves the decision to the category check alone.
            if (string.IsNullOrEmpty(TextFilter)) return true;

            // A null alias makes the ?. expression null, and null == true is false, so such a
            // field can match only by name.
            return field.Model.Name.Contains(TextFilter, StringComparison.OrdinalIgnoreCase)
                   || field.Model.Alias?.Contains(TextFilter, StringComparison.OrdinalIgnoreCase) == true;
        }

        public void Initialize(IReadOnlyList<FieldDescriptorEx> fields, IEnumerable<FieldDescriptorEx> sourceFields)
        {
            // Clear runs first so a repeated Initialize does not keep fields from the last call.
            // The source fields load before the loop so the inserts can search them.
            Clear();
            InitializeSourceFields(sourceFields);
            // A null list still loads the source fields and leaves the schema empty.
            if (fields != null)
                for (var i = 0; i < fields.Count; i++)
                {
                    var field = fields[i];
                    // Each insert position is computed against the list as the earlier inserts
                    // left it.
                    var index = GetInsertIndex(field);
                    TryInsertField(index, field, searchSource: true, searchExactSource: false);
                }

            Fields.Refresh();
            UpdateValidation();
            // Sorting runs once, after all inserts, so OID and Geometry end up first however the
            // input was ordered.
            SortRequested(_fields);
        }
        
        private readonly ObservableCollection<FieldDescriptorViewModel> _fields;
        private readonly List<FieldDescriptorViewModel> _sourceFields;
        private TableSchema _workspaceHelper;
        private string _ownerTitle;
        private ISpatialReference _newCoordinateSystem;
        private ViewStyle _viewStyle;
        private ICommand _moveUpCmd, _moveDownCmd;

        private readonly string DefaultFieldName;
        private readonly FieldType DefaultFieldType;
        private readonly string ClipboardFieldsFormatName;
        private bool _internalDeletingInProgress;
        private bool _disposed;
        private FieldDescriptorViewModel _selectedField;
        private readonly bool _userDefinedFields = true;

        private readonly FieldPropertyType[] _props2validate;
        private IList<FieldValidation> _validationResults;

        /// <summary>
        /// Puts the fields in their conventional order: the ObjectID field first, the Shape field right after it.
        /// </summary>
        private static void SortRequested(ObservableCollection<FieldDescriptorViewModel> fields)
        {
            // Worked example: [A, Shape, OID] becomes [OID, A, Shape] after the first move. The
            // Shape field, now at index 2, then moves to index 1, giving [OID, Shape, A]. Only the
            // first field of each type is moved.
            var oid = fields.FirstOrDefault(f => f.TypeProperty.Value == FieldType.OID);
            if (oid != null) fields.Move(fields.IndexOf(oid), 0);
            var shape = fields.FirstOrDefault(f => f.TypeProperty.Value == FieldType.Geometry);
            if (shape != null) fields.Move(fields.IndexOf(shape), oid != null ? 1 : 0);
        }

        /// <summary>
        /// The source field of that name whose values the field can take (same type, or a 32-bit ObjectID into an integer).
        /// </summary>
        private static FieldDescriptorViewModel FindSourceField(string name, FieldType fieldType, IEnumerable<FieldDescriptorViewModel> sourceFields)
        {
            // Names match without regard to case. An integer field "objectid" also matches a
            // source "OBJECTID" of type OID whose precision is 4. When the precision property is
            // null, the ?. comparison fails, so that OID source does not match.
            return sourceFields.FirstOrDefault(s => string.Equals(s.NameProperty.Value, name, StringComparison.OrdinalIgnoreCase)
                && (s.TypeProperty.Value == fieldType || (fieldType == FieldType.Integer && s.TypeProperty.Value == FieldType.OID && s.PrecisionProperty?.Value == 4)));
        }

        /// <summary>
        /// A geodatabase keeps the length (lines and polygons) and area (polygons) of each shape in fields named after the Shape field.
        /// </summary>
        private void SetShapeAreaAndLength(FieldDescriptorViewModel field)
        {
            var geometry = field.Model.GeometryDef;
            if (geometry == null) return;
            // A null WorkspaceHelper counts as not a geodatabase, which sets both field names to
            // null.
            bool isGeodatabase = WorkspaceHelper?.IsGeodatabase == true;
            bool hasLength = isGeodatabase && (geometry.GeometryType == GeometryType.Polyline || geometry.GeometryType == GeometryType.Polygon);
            // For a polygon field named "Shape" in a geodatabase, this gives "Shape_Length" and
            // "Shape_Area". A polyline gets only the length field, and points and other types get
            // neither.
            geometry.LengthField = hasLength ? field.NameProperty.Value + "_Length" : null;
            geometry.AreaField = isGeodatabase && geometry.GeometryType == GeometryType.Polygon ? field.NameProperty.Value + "_Area" : null;
        }

        private void ThrowIfDisposed()
        {
            // Any member that calls this guard fails once _disposed is set.
            if (_disposed) throw new ObjectDisposedException(nameof(SchemaDefinitionViewModel));
        }

    }
}
